// Stand-in: empty declarations of the namespaces that the rule editors' mappers (001 Web/ViewModels/Rule) only
// import and that no part of the program declares (another version's condition and action view models and globalization).
// They hold no type.
namespace BrareTra.RALNOTEC.Web.ViewModels.Rule.ConditionViewModels { }
namespace BrareTra.RALNOTEC.Globalization { }
namespace BrareTra.RALNOTEC.Web.ViewModels.Rule.ActionViewModels { }
