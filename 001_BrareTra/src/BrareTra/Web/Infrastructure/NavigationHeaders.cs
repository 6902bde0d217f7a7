/*
 * Navigation header sections numbered from 0, with Unknown below them at -1.
 */
namespace BrareTra.Web.Infrastructure
{
    public enum NavigationHeaders
    {
        Unknown = -1,
        MyBrareTra = 0,
        Administration = 1,
        Jobs = 2,
        Reporting = 3,
        Dashboard = 4,
        AdminHome = 5,
        ReportingHome = 6,
        AdhocReport = 7
    }
}
