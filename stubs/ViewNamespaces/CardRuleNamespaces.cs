// Stand-in: empty declaration of the namespace that the card reader settings (001 Models/CardReaderSettings) only
// import and that no part of the program declares (another version's web utilities). It holds no type.
namespace BrareTra.RALNOTEC.Web.Utility { }
