#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebGrease.Css.Extensions;

    #line 1 "..\..\Views\MyJobs\JobList.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\MyJobs\JobList.cshtml"
    using BrareTra.RALNOTEC.Utilities.Extensions;
    
    #line default
    #line hidden

    #line 1 "..\..\Views\MyJobs\JobList.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    #line default
    #line hidden

    #line 2 "..\..\Views\MyJobs\JobList.cshtml"
    using PASortDirection = BrareTra.RALNOTEC.Models.PASortDirection;
    
    #line default
    #line hidden

    using RazorGenerator.Mvc;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    #line hidden
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MyJobs/JobList.cshtml")]
    public partial class _Views_MyJobs_JobList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Shared.JobWebGridPage>
    {
        public _Views_MyJobs_JobList_cshtml()
        {
        }

        public override void Execute()
        {
            BeginContext(335, 31, true);
            WriteLiteral("\r\n\r\n\r\n<div class=\"pane-content\">");
            EndContext();
            BeginContext(435, 41, false);
            
            #line 7 "..\..\Views\MyJobs\JobList.cshtml"
Write(Html.AuditorHeader(auditor: "myjobs"));

            
            #line default
            #line hidden
            EndContext();
            BeginContext(476, 9056, true);
            WriteLiteral(@"

    <div>
        <input type=""hidden"" id=""sortColumn"" name=""sortColumn"" value="""" />
        <input type=""hidden"" id=""sortDir"" name=""sortDir"" value="""" />
        <form id=""jobListForm"">

            <!----------------------- SEARCH/PRINT -------------------->
    <div class=""client-search"" style=""margin-top: -10px;"">
        <div id=""jobSearchGroup"" class=""form-inline text-top clear"">
            <div class=""client-search--control-group mr-3 "" style=""padding-top: 10px;"">
                <div>
                    <span class=""client-search--control-group mr-3 smaller-width-search-group"">
                        <label class=""control-label"">Search</label>
                        <input type=""text"" id=""jobFreeText"" name=""freeText"" placeholder=""Search"" class=""ml-2 input form-control client-search--small-width"">

                    </span>
                    <span class=""client-search--control-group mr-3 smaller-width-search-group"">
                        <label class=""control-label"">Status</label>
                        <select id=""jobStatus"" ");
            WriteLiteral(@"name=""status"" class=""ml-2 input form-control client-search--small-width"">
                            <option value=""""></option>
                        </select>

                    </span>
                    <span class=""client-search--control-group mr-3 smaller-width-search-group"">
                        <label class=""control-label"">Document type</label>
                        <select id=""printedFileType"" name=""printedFileType"" class=""ml-2 input form-control client-search--small-width"">
                            <option value=""""></option>
                        </select>
                    </span>
                    <span class=""client-search--control-group mr-3 smaller-width-search-group"">
                        <label class=""control-label"">Printer</label>
                        <select id=""jobPrinterName"" name=""printerName"" class=""ml-2 input form-control client-search--small-width"">
                            <option value=""""></option>
                        </select>
                    </span>
                </div>
            </div>
            <div class=""client-search--control-group mr-3 smaller-width-search-group"">
                <label class=""control-label"">
                    Date type
                </label>
                <select id=""jobDateType"" name=""dateType"">
                    <option value=""Add");
            WriteLiteral(@"ed"">Added date/time</option>
                    <option value=""Processed"">Processed date/time</option>
                    <option value=""Finished"">Finished date/time</option>
                    <option value=""Printed"">Printed date/time</option>
                </select>
            </div>
            <div class=""client-search--control-group mr-3 time-field-search-group"">
                <label class=""control-label"">
                    Start date/time
                </label>
                <span class=""form-group address-group"">
                    
                    <input id=""jobStartDateTimePicker"" ");
            WriteLiteral(@"name=""startDateTime"" type=""text"" class=""text-boxes  clientDateField form-control editor-control checker input-medium dateRangeStart"" />
                    <label style=""position:relative;top:-25px;left:1px;display:inline;"">
                        <a href=""javascript:$('#jobStartDateTimePicker').data('kendoDateTimePicker').open()"">
                            <span class=""icon-calendar""></span>
                        </a>
                    </label>

                    <input id=""jobStartTimePicker"" type=""text""  name=""startTime"">

                    <script>
                        $(""#jobStartTimePicker"").kendoTimePicker({
                            ""value"": ");
            WriteLiteral("\"");
            EndContext();
            BeginContext(9533, 23, false);
            
            #line 45 "..\..\Views\MyJobs\JobList.cshtml"
                                    Write(Html.TimeDefaultMinute(0));

            
            #line default
            #line hidden
            EndContext();
            BeginContext(9557, 2710, true);
            WriteLiteral(@"""
                        });
                    </script>

                </span>
            </div>

            <div class=""client-search--control-group mr-3"">
                <label class=""control-label"">
                    End date/time
                </label>
                <span class=""form-group address-group"">

                    <input id=""jobEndDateTimePicker"" name=""endDateTime"" type=""text"" class=""text-boxes  clientDateField form-control editor-control checker input-medium dateRangeEnd"" />
                    <label style=""position:relative;top:-25px;left:1px;display:inline;"">
                        <a href=""javascript:$('#jobEndDateTimePicker').data('kendoDateTimePicker').open()"">
                            <span class=""icon-calendar""></span>
                        </a>
                    </label>
                    <input id=""jobEndTimePicker"" ");
            WriteLiteral(@"type=""text""  name=""endTime"">

                    <script>
                        $(""#jobEndTimePicker"").kendoTimePicker({
                            ""value"": ""23:59:59"",
                        });

                    </script>
                </span>

            </div>
            <div class=""justify-content-end d-flex custom-page-btns"">
                <input id=""clearform"" type=""button"" value=""Clear filtered fields"" class=""bg-clear btn btn-light bg-clear--btn"" />
                <input type=""submit"" id=""runSearch"" value=""Search"" class=""run btn btn-dark btn-dark--submit""/>
                <input id=""btnPrint"" type=""button"" value=""Print"" data-url=""/MyJobs/Print.aspx"" class=""run btn btn-red--purple"" />
            </div>
        </div>
    </div>
    <!-------------------- END CLIENT SEARCH -------------->
        </form>
    </div>

    <p>");
            EndContext();
            BeginContext(12268, 32, false);
            
            #line 93 "..\..\Views\MyJobs\JobList.cshtml"
Write(ViewData["AccessDeniedMessage"]);

            
            #line default
            #line hidden
            EndContext();
            BeginContext(12301, 32, true);
            WriteLiteral("</p>\r\n\r\n    <div id=\"jobsData\">\r\n\r\n");
            EndContext();
            BeginContext(12514, 50, true);
            WriteLiteral("\r\n        <div class=\"footer\"></div>\r\n\r\n\r\n");
            EndContext();
            BeginContext(12691, 13400, true);
            WriteLiteral(@"
    </div> ");
            WriteLiteral(@"
    <div style=""display: none;"">
        <div id=""jobSearchingDialog"" >
            <div>
                Searching....
            </div>
        </div>
    </div>
    <div id=""columnSelector""></div>


    <script type=""text/javascript"">
        var instanceTypeToImage = ");
            EndContext();
            BeginContext(26092, 142, false);
            
            #line 140 "..\..\Views\MyJobs\JobList.cshtml"
                             Write(ViewData.GetEditorDictionary("TypeDescriptions", Model.AllPrintedFileTypes, Html, showNames: false, valueIsImage: true));

            
            #line default
            #line hidden
            EndContext();
            BeginContext(26235, 30, true);
            WriteLiteral(";\r\n        var siteId = ");
            EndContext();
            BeginContext(26266, 30, false);
            
            #line 141 "..\..\Views\MyJobs\JobList.cshtml"
                Write(ViewData.GetValue("SiteId"));

            
            #line default
            #line hidden
            EndContext();
            BeginContext(26296, 7565, true);
            WriteLiteral(@"
        var status = ""{status}"";
        var start = ""{start}"";
        var end = ""{end}"";

        $(document).ready(function () {
            $.getJSON('/api/JobData/JobStatuses', function (statii) {
                var options = """";
                options += '<option value=""""></option>';
                $(statii).each(function (a, b) {
                    options += '<option value=""' + a + '"">' + b + '</option>';
                });

                $('#jobStatus').html(options);
            });

            $.getJSON('/api/ClientData/PrintedFileTypeNames', function (statii) {
                var options = """";
                options += '<option value=""""></option>';
                $(statii).each(function (a, b) {
                    options += '<option value=""' + a + '"">' + b.Name + '</option>';
                });

                $('#printedFileType').html(options);
            });

            $.getJSON('/api/ClientData/PrintManagers', function (statii) {
 ");
            WriteLiteral(@"               var options = """";
                options += '<option value=""""></option>';
                $(statii).each(function (a, b) {
                    options += '<option value=""' + b.Name + '"">' + b.Name + '</option>';
                });

                $('#jobPrinterName').html(options);
            });

            $('#jobStatus').val(status);

            var dateTimeSettings = {
                format: 'yyyy-MM-dd HH:mm:ss.ffffff'
            };

            kendo.culture().calendar.days.firstDay = ");
            EndContext();
            BeginContext(34258, 27, false);
            
            #line 183 "..\..\Views\MyJobs\JobList.cshtml"
                                               Write(Model.DateFieldFirstDayOfWeek);

            
            #line default
            #line hidden
            EndContext();
            BeginContext(34285, 2212, true);
            WriteLiteral(@";

            var startVal = new Date(start);
            var endVal = new Date(end);

            $(""#jobStartDateTimePicker"").kendoDateTimePicker({
                format: ""yyyy-MM-dd"",
                change: startDatetimeChange,
                value: startVal
            });
            $(""#jobEndDateTimePicker"").kendoDateTimePicker({
                format: ""yyyy-MM-dd"",
                change: endDatetimeChange,
                value: endVal
            });
            update_filter_defaults();
            $('#jobDateType').val(""Added"");
            $('#clearform').click(function (event) {
                jobs.reset_search_form();
                return false;
            });
            $(""#runSearch"").click(function (event) {
                runClicked = true;
                $(""#sortColumn"").val("""");
                $(""#sortDir"").val("""");
                doSearch();
                return false;
            });
            $('#btnPrint').click(function () {
                $('#jobListForm').submit(functi");
            WriteLiteral(@"on (e) {
                    e.preventDefault();
                });

                defaults.getEl();

                var printType = '1',
                winW = window.innerWidth - 100,
                winH = window.innerHeight - 100,
                topMargin = (window.screen.availHeight / 2) - (winH / 2),
                leftMargin = window.screen.availWidth / 2 - (winW / 2),
                baseUrl = $(this).data('url'),
                sortColumn = $('#sortColumn').val(),
                sortDir = $('#sortDir').val(),
                dataStr = jobs.state.filter.toString(),
                expDataStr = encodeURIComponent(dataStr),
                urlPath = baseUrl + '?printType=' + printType + '&siteId=' + siteId + '&data=' + expDataStr + '&sortColumn=' + sortColumn + '&sortDir=' + sortDir,
                url = window.location.origin + urlPath,
                title = 'BELTAZA - Print Job',
                w = window.open(url, title, ""scrollbars=yes, top="" + topMargin + "", left="" + leftMargin + "", alwaysRaised=1, resizable=yes, width="" + winW + "", height="" + winH),
   ");
            WriteLiteral(@"             content = '<object data=""' + url + '"" type=""application/pdf"" width=""100%"" height=""100%""><p>Unable to display or print PDF file.</p></object>'

                $(function () {
                    function BlockBrowserBackButton() {
                        window.history.forward(1);
                    }

                    setTimeout(""BlockBrowserBackButton()"", 0);
                    window.onunload = function () {
                        null
                    };
                });

                title = title.replace(/'/g, '');
                w.document.open();
                w.document.write('<html><head><title>' + title + '</title></head><body style=""margin: auto 0;"">');
                w.document.write(content);
                w.document.write('</body></html>');
                w.document.close();
            });
            $("".btnView"").click(function () {
                var url = mylocation + ""/PrintJob.aspx?recid="" + $(this).data(""id"") + ""&siteid="" + siteId;
                popup(url);
            })

        });

        $('#columnSelector').kendoWindow({
");
            EndContext();
            BeginContext(36575, 511, true);
            WriteLiteral(@"            actions: [
                ""Minimize"",
                ""Close""
            ],
            visible: false,
            height: '400px',
            width: '300px',
            close: function () {
                saveColumnState();
            }
        }).data(""kendoWindow"");

        $("".selectColumn"").kendoSortable({
            filter: "">li"",
            cursorOffset: {
                top: -10,
                left: -100
            },
            cursor: ""move"",
            placeholder: function (element) {
                return element.clone().addClass(""placeholder"").removeClass(""grid-header"");
            },
            hint: function (element) {
                return element;
            }
        });
    </script>


");
            EndContext();
        }
    }
}
#pragma warning restore 1591
