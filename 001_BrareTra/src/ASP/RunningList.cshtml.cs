#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Dynamic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.ViewModels.Task;
    using BrareTra.Web.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/RunningList.cshtml")]
    public class _Views_Task_RunningList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {

#line hidden

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_Task_RunningList_cshtml()
{
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
{
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private System.Web.WebPages.HelperResult __RenderRow_0(BrareTra.RALNOTEC.Web.ViewModels.Task.RunningListItemViewModel item)
{
return new System.Web.WebPages.HelperResult(__razor_template_writer => {

#line 26 "..\..\Views\Task\RunningList.cshtml"
 
        // Prepare HTML class of the row
        string trHtmlClass = "";
        if (item.IsWindows) {
            trHtmlClass = "windows-task";
        }
        if (item.State == PATaskState.Paused) {
            trHtmlClass = "paused-tasks";
        }
        // Prepare the last captured object count string
        string lastCapturedObjectCount = string.Format("{0:N0}", item.ExecTotalJobs);
        if (item.ExecTotalJobs==0) {
            // Do not display zero
            lastCapturedObjectCount = "";
        }
        // Last Active from datetime to string
        String LastActiveListView = String.Format("{0:yyyy-MM-dd HH:mm}", item.LastActive);
        if (item.LastActive.Year == 1 || item.LastActive.Year == 2001) {
            // Do not diplay in case of 0001-01-01 and 2001-01-01
            LastActiveListView = "";
        }

#line default
#line hidden
WriteLiteralTo(__razor_template_writer, "\r\n");


 if (trHtmlClass != "") { 
                                                                                                                WriteLiteralTo(__razor_template_writer, "    <tr");

WriteAttributeTo(__razor_template_writer, "class", Tuple.Create(" class=\"", 1048), Tuple.Create("\"", 1066)
, Tuple.Create(Tuple.Create("", 1056), Tuple.Create<System.Object, System.Int32>(trHtmlClass
, 1056), false)
);

WriteLiteralTo(__razor_template_writer, ">\r\n");


#line 53 "..\..\Views\Task\RunningList.cshtml"
 }
 else { 
                                                             
#line default
#line hidden
WriteLiteralTo(__razor_template_writer, "    <tr>\r\n");


#line 54 "..\..\Views\Task\RunningList.cshtml"
 }

#line default
#line hidden


#line 55 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, " <td>");

#line default
#line hidden


#line 55 "..\..\Views\Task\RunningList.cshtml"
WriteTo(__razor_template_writer, item.TaskId);

#line default
#line hidden


#line 55 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "</td>");

#line default
#line hidden


#line 56 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "<td>");

#line default
#line hidden


#line 56 "..\..\Views\Task\RunningList.cshtml"
WriteTo(__razor_template_writer, item.State);

#line default
#line hidden


#line 56 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "</td>");

#line default
#line hidden


#line 57 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "<td>");

#line default
#line hidden


#line 57 "..\..\Views\Task\RunningList.cshtml"
WriteTo(__razor_template_writer, item.NextSchedule);

#line default
#line hidden


#line 57 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "</td>");

#line default
#line hidden


#line 58 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "<td>");

#line default
#line hidden


#line 58 "..\..\Views\Task\RunningList.cshtml"
WriteTo(__razor_template_writer, LastActiveListView);

#line default
#line hidden


#line 58 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "</td>");

#line default
#line hidden


#line 59 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "<td class=\"job-name\">");

#line default
#line hidden


#line 59 "..\..\Views\Task\RunningList.cshtml"
WriteTo(__razor_template_writer, item.JobName);

#line default
#line hidden


#line 59 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "</td>");

#line default
#line hidden


#line 60 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "<td class=\"text-right\">");

#line default
#line hidden


#line 60 "..\..\Views\Task\RunningList.cshtml"
WriteTo(__razor_template_writer, lastCapturedObjectCount);

#line default
#line hidden


#line 60 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "</td>");

#line default
#line hidden


#line 61 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "<td>");

#line default
#line hidden


#line 61 "..\..\Views\Task\RunningList.cshtml"
WriteTo(__razor_template_writer, item.Hostname);

#line default
#line hidden


#line 61 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, "</td>");

#line default
#line hidden


#line 62 "..\..\Views\Task\RunningList.cshtml"
WriteLiteralTo(__razor_template_writer, @"<td class=""right-align"">
    <ul class=""button-menu"">
        <li class=""icon-btn""><a href=""#"" title=""More actions ..."" data-toggle=""dropdown"" class=""btn dropdown-toggle""><i class=""icon-caret-down""></i></a>
            <ul class=""dropdown-menu pull-right"">
                <li><a href=""javascript:;"" class=""table-process"" data-confirm=""Are you sure you want to delete this task?""
                       data-url=""");

#line default
#line hidden


#line 66 "..\..\Views\Task\RunningList.cshtml"
                           WriteTo(__razor_template_writer, Url.Action("Delete", new {id = item.TaskId}));

#line default
#line hidden
#line 66 "..\..\Views\Task\RunningList.cshtml"
                                                                            WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-trash\"></i> Delete</a></li>\r\n");

WriteLiteralTo(__razor_template_writer, @"                <li><a href=""javascript:;"" class=""table-process"" data-confirm=""Are you sure you want to kill this task?""
                       data-url=""");

#line default
#line hidden


#line 68 "..\..\Views\Task\RunningList.cshtml"
                           WriteTo(__razor_template_writer, Url.Action("Kill", new {id = item.TaskId}));

#line default
#line hidden
#line 68 "..\..\Views\Task\RunningList.cshtml"
                                                                          WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-off\"></i> Kill</a></li>");

WriteLiteralTo(__razor_template_writer, @"
                <li><a href=""javascript:;"" class=""table-process""
                       data-confirm=""Do you want to stop this task? It will finish the remaining work before stopping."" data-url=""");

#line default
#line hidden


#line 70 "..\..\Views\Task\RunningList.cshtml"
                           WriteTo(__razor_template_writer, Url.Action("Stop", new { id = item.TaskId }));

#line default
#line hidden
#line 70 "..\..\Views\Task\RunningList.cshtml"
                                                                             WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-stop\"></i> Stop</a></li>");

WriteLiteralTo(__razor_template_writer, @"
                <li><a href=""javascript:;"" class=""table-process""
                       data-confirm=""Do you want to pause this task?"" data-url=""");

#line default
#line hidden


#line 72 "..\..\Views\Task\RunningList.cshtml"
                                   WriteTo(__razor_template_writer, Url.Action("Pause", new { id = item.TaskId }));

#line default
#line hidden
#line 72 "..\..\Views\Task\RunningList.cshtml"
                                                                                      WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-pause\"></i> Pause</a></li>");

WriteLiteralTo(__razor_template_writer, @"
                <li><a href=""javascript:;"" class=""table-process""
                       data-confirm=""Do you want to resume this task?"" data-url=""");

#line default
#line hidden


#line 74 "..\..\Views\Task\RunningList.cshtml"
                                   WriteTo(__razor_template_writer, Url.Action("Resume", new { id = item.TaskId }));

#line default
#line hidden
#line 74 "..\..\Views\Task\RunningList.cshtml"
                                                                                       WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-play\"></i> Resume</a></li>");

WriteLiteralTo(__razor_template_writer, @"
                <li><a href=""javascript:;"" class=""table-process""
                       data-confirm=""Are you sure you want to re-schedule this task?"" data-url=""");

#line default
#line hidden


#line 76 "..\..\Views\Task\RunningList.cshtml"
                                    WriteTo(__razor_template_writer, Url.Action("Reschedule", new { id = item.TaskId }));

#line default
#line hidden
#line 76 "..\..\Views\Task\RunningList.cshtml"
                                                                                           WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-refresh\"></i> Re-Schedule</a></li>\r\n                ");


#line 77 "..\..\Views\Task\RunningList.cshtml"
                 if (item.IsWindows) { 
                                                                                                    WriteLiteralTo(__razor_template_writer, @"<li><a href=""javascript:;"" class=""table-process""
                           data-confirm=""Are you sure you want to synchronize all scheduled tasks with Windows scheduler?"" data-url=""");

#line default
#line hidden


#line 78 "..\..\Views\Task\RunningList.cshtml"
                                       WriteTo(__razor_template_writer, Url.Action("Reschedule", new { id = item.TaskId, recreateTask = true }));

#line default
#line hidden
#line 78 "..\..\Views\Task\RunningList.cshtml"
                                                                                                                   WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-windows\"></i> Synchronize with Windows Task Scheduler</a></li>\r\n");


#line 79 "..\..\Views\Task\RunningList.cshtml"
                 } 
                                                                                                WriteLiteralTo(__razor_template_writer, "                ");

#line default
#line hidden
#line 79 "..\..\Views\Task\RunningList.cshtml"
                 if (!item.IsWindows) { 
                                                                                                       WriteLiteralTo(__razor_template_writer, @"<li><a href=""javascript:;"" class=""table-process"" data-confirm=""Are you sure you want to recreate this task?""
                           data-url=""");

#line default
#line hidden


#line 81 "..\..\Views\Task\RunningList.cshtml"
                               WriteTo(__razor_template_writer, Url.Action("Reschedule", new { id = item.TaskId, recreateTask = true }));

#line default
#line hidden
#line 81 "..\..\Views\Task\RunningList.cshtml"
                                                                                                           WriteLiteralTo(__razor_template_writer, "\"><i class=\"icon-gear\"></i> Re-Create Service Task</a></li>\r\n");


#line 82 "..\..\Views\Task\RunningList.cshtml"
                 } 
                                                                                               WriteLiteralTo(__razor_template_writer, "            </ul>\r\n        </li>\r\n    </ul>\r\n</td>\r\n</tr>\r\n");


#line 86 "..\..\Views\Task\RunningList.cshtml"

#line default
#line hidden

});
}
}
}
#pragma warning restore 1591
