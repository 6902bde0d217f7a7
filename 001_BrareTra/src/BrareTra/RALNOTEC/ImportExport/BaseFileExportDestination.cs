using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public abstract class BaseFileExportDestination : IFileExportDestination
    {
        private string _customFilename; //"Audit Summary", or "Audit Details for User X"
        private ExportFileOptions _fileOptions;
        private readonly ISettingsRetrieveService _settingsService;

        #region Constructors

        protected BaseFileExportDestination() : this(null) { }

        protected BaseFileExportDestination(ISettingsRetrieveService settingsService)
        {
            _fileOptions = new ExportFileOptions();
            _settingsService = settingsService;
        }

        #endregion

        #region Properties

        public abstract PAExportDestinationType DestinationType { get; }

        public virtual PAFileExporterType AdapterType => PAFileExporterType.None;

        public string CustomFilename
        {
            get => _customFilename;
            set => _customFilename = value?.Trim();
        }

        public bool AppendDateTime
        {
            set => _fileOptions = value ? ExportFileOptions.CreateWithDateTime : ExportFileOptions.Overwrite;
        }

        public ExportFileOptions FileOptions
        {
            get => _fileOptions;
            set => _fileOptions = value;
        }

        /// <summary>FileOptions under the name the destination mappers use.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ExportFileOptions ExportFileOptions { get => _fileOptions; set => _fileOptions = value; }

        #endregion

        #region Methods

        public abstract Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge);

        protected async Task CompressDeliverablesAsync(List<string> deliverables, Stream destinationStream)
        {
            var zipStream = new MemoryStream();

            // The last argument leaves zipStream open after the archive is disposed; disposing the
            // archive writes the zip directory, so the copy below must come after this block.
            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, true))
            {
                foreach (var deliverable in deliverables)
                {
                    using (var stream = new FileStream(deliverable, FileMode.Open, FileAccess.Read))
                    {
                        var fileEntry = archive.CreateEntry(Path.GetFileName(deliverable));
                        using (var fileStream = fileEntry.Open()) await stream.CopyToAsync(fileStream).ConfigureAwait(false);
                    }
                }
            }

            //yield the zip - see https://stackoverflow.com/a/24485462
            await zipStream.FlushAsync().ConfigureAwait(false);
            // The whole archive is built in memory and rewound before it is copied out, so memory
            // use grows with the total size of the deliverables.
            zipStream.Seek(0, SeekOrigin.Begin);
            await zipStream.CopyToAsync(destinationStream).ConfigureAwait(false);
        }

        protected string GetDestinationFilename(string deliverableName)
        {
            var path = Path.GetFileName(deliverableName);

            var extension = Path.GetExtension(path);
            var name = Path.GetFileNameWithoutExtension(path);

            if (!string.IsNullOrWhiteSpace(CustomFilename))
            {
                // A custom name replaces the base name but keeps the deliverable's extension, e.g.
                // custom "Audit Summary" with "report.csv" and no timestamp gives "Audit
                // Summary.csv".
                return CustomFilename
                    + (FileOptions == ExportFileOptions.CreateWithDateTime ? "_" + DateTime.Now.ToString("yyyyMMddHHmmss") : "") + extension;
            }
            // With AppendDateTime the timestamp, formatted by DateTimeType, goes between the name
            // and the extension, e.g. "report_<timestamp>.csv".
            return name + (FileOptions == ExportFileOptions.CreateWithDateTime ? "_" + DateTime.Now.ToString("yyyyMMddHHmmss") : "") + extension;
        }

        protected async Task<ValidateResult> StoreDeliverablesAsync(IPATaskConcierge concierge, List<string> deliverables)
        {
            //we'll most likely be saving more than one file
            for (int n = 0; n < deliverables.Count; n++)
            {
                var nLocal = n; //have to copy the iterator so the lamdas work
                var deliverable = deliverables[n];
                // When several deliverables share an extension, a custom name gives each of them a
                // numbered suffix so that they keep distinct destination names.
                var destinationFilename = GetDestinationFilename(deliverable);
                if (!string.IsNullOrWhiteSpace(CustomFilename) && deliverables.FindAll(d => string.Equals(Path.GetExtension(d), Path.GetExtension(deliverable), StringComparison.OrdinalIgnoreCase)).Count > 1)
                    destinationFilename = Path.GetFileNameWithoutExtension(destinationFilename) + "_" + (n + 1) + Path.GetExtension(destinationFilename);

                //Ok using CopyFileAsync at all is an abstraction currently we are always moving things from a location we are exporting to a location we are serving the files from.
                //At the present time that location is the filesystem. However that filesystem could be an SMB share for instance and access to it would be the same.
                //The thing I think that offends me is that there is no logic based on the DestinationType here, ie: we are going to copy anyway
                //So this may be what you want. We may never move these based on type, but I wanted to note that

                //save it to temp dir, keeping the name (we already made sure the deliverables are sanitized upstream)
                var copyResult = await AsyncFileCopier.CopyFileAsync(deliverable, concierge.DataPath, destinationFilename);
                // The first failed copy stops the loop; files already copied and tracked stay in
                // place.
                if (!copyResult.Success)
                {
                    var rv = new ValidateResult();
                    foreach (var error in copyResult.Errors) rv.Errors.Add(error);
                    rv.Success = false;
                    return rv;
                }
                //we track used files so we can clean them up later, in a removable media "casting" scenario
                //the client has the ability to %usb% a file over to the USB drive instead of circumventing
                //the application and using /SHARED to copy from temp by accident/on purpose
                else
                {
                    //Ok this is a slight hack. Ordinarily tracking the really stored deliverables would be a good thing.
                    //However the filenames will be wrong at this point, we really want to store the unmodified deliverable names, because otherwise
                    //when we are doing our re-serve we don't really know what the originial filenames were. Therefore we store the ORIGINAL names. And
                    //then recompute the filename in GetDestinationFilename when the re-serve is in progress from SERVER_STORED, aka if that is the use case
                    //put the destination filename back in so that paths can be computed appropriatey when call via SERVER_STORED

                    //ergo: we store the original name to our list of deliverables now, because the copy is complete, and when we 
                    //retrieve this thing later we won't have the custom filename anymore and therefore the paths will all be wrong
                    deliverables[nLocal] = Path.GetFileName(path: deliverable);

                    // The stored copy is the run's payload, which the site serves for download,
                    // while the list entry now holds only the bare name.
                    concierge.NotifyPayload(destinationFilename, PATaskStatusPayloadType.Download);
                }

                // Progress is taken before counting the current file, so it runs 0 up to below
                // 100, e.g. 4 files give 0, 25, 50, 75.
                concierge.NotifyProgress(destinationFilename, 100 * n / deliverables.Count, 100);
            }

            return new ValidateResult {Success = true};
        }

        public abstract ValidateResult Validate();

        #endregion
    }
}
