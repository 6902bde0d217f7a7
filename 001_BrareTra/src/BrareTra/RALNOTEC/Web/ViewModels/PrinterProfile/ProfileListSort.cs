namespace BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile
{
  /// <summary>
  /// The sorts of the printer profile list (PagingInfo.SortedBy): an odd value sorts ascending, an
  /// even one descending.
  /// </summary>
  public enum ProfileListSort
  {
    Nameasc = 1,
    Namedesc = 2,
    Cost = 3
  }
}
