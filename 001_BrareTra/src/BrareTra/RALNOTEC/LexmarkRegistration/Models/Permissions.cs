/*
 * Each string in name becomes its own name element, with no wrapping list element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    [Serializable()]
    public class Permissions
    {
        [XmlElement]
        public System.Collections.Generic.List<string> name { get; set; }
    }
}
