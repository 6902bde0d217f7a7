using System;
using System.Resources;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Utilities.Cache
{
    /// <summary>
    /// The display text of one value of TEnum, named by its value name: its "Enum_" key in the given
    /// resources (EnumTranslator), else the value name (EnumDropdownHelper's items).
    /// </summary>
    public class ResourcesStringBuilder<TEnum>
    {
        private readonly string _name;
        private readonly ResourceManager _resources;

        public ResourcesStringBuilder(string name, ResourceManager resources)
        {
            _name = name;
            _resources = resources;
        }

        public override string ToString()
        {
            var value = (Enum)Enum.Parse(typeof(TEnum), _name);
            return _resources == null ? EnumTranslator.Translate(value) : EnumTranslator.Translate(value, _resources);
        }
    }
}
