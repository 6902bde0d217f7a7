/*
 * Helps the Ricoh SmartSDK registration: it names packages, unpacks a package's cabinet into a
 * temp folder, and reads a package's start and stop orders from the device's services XML. Extract
 * reads the whole cabinet into memory and checks its signature. It then reads the header and the
 * folder table, joins each folder's blocks into one uncompressed buffer, and writes each file
 * entry's slice of its folder to disk.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;

namespace BrareTra.RALNOTEC.Extensions
{
    /// <summary>
    /// What the Ricoh SmartSDK registration reads: its packages' cabinets (names and contents) and
    /// the services document of the device.
    /// </summary>
    public static class RicohPackageExtensions
    {
        /// <summary>
        /// The package's cabinet name (HD: braretra-hd).
        /// </summary>
        public static string ToName(this RicohPackageName packageName)
        {
            // Invariant lowercasing keeps the name independent of the current culture.
            return "braretra-" + packageName.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Extracts the cabinet file (Microsoft CAB: stored or MSZIP folders, each of one data block
        /// or stored) into the temp folder's folder of that cabinet's content; answers that folder.
        /// </summary>
        public static string Extract(this string cabinetPath)
        {
            var cabinet = File.ReadAllBytes(cabinetPath);
            string hash;
            using (var sha = System.Security.Cryptography.SHA1.Create())
                hash = BitConverter.ToString(sha.ComputeHash(cabinet)).Replace("-", "").Substring(0, 16);
            var folder = Path.Combine(Path.GetTempPath(), "braretra-cab-" + Path.GetFileNameWithoutExtension(cabinetPath) + "-" + hash);
            // The signature is checked before anything is created on disk.
            if (Encoding.ASCII.GetString(cabinet, 0, 4) != "MSCF")
                throw new InvalidDataException($"{cabinetPath} is no cabinet file.");
            // These are CAB header fields: the offset of the first file entry (16), the folder
            // count (26), the file count (28) and the flags (30).
            int filesAt = BitConverter.ToInt32(cabinet, 16), folderCount = BitConverter.ToUInt16(cabinet, 26), fileCount = BitConverter.ToUInt16(cabinet, 28);
            int flags = BitConverter.ToUInt16(cabinet, 30), at = 36, folderReserve = 0, dataReserve = 0;
            // Flag 4 means reserve fields are present. The per-folder and per-block reserve sizes
            // sit at 38 and 39, and the folder table starts after the cabinet reserve, whose size
            // is at 36; without the flag, the folder table starts at 36.
            if ((flags & 4) != 0)
            {
                folderReserve = cabinet[38];
                dataReserve = cabinet[39];
                at = 40 + BitConverter.ToUInt16(cabinet, 36);
            }

            // each folder's data, its blocks joined
            var folders = new byte[folderCount][];
            // Each folder entry is 8 bytes plus the folder reserve.
            for (int f = 0; f < folderCount; f++, at += 8 + folderReserve)
            {
                // These are the offset of the folder's first data block, its block count, and the
                // compression type from the low four bits (0 is stored, 1 is MSZIP).
                int dataAt = BitConverter.ToInt32(cabinet, at), blocks = BitConverter.ToUInt16(cabinet, at + 4), compression = BitConverter.ToUInt16(cabinet, at + 6) & 0xF;
                using (var data = new MemoryStream())
                {
                    for (int b = 0; b < blocks; b++)
                    {
                        // The block's packed size sits at +4 of its 8-byte header, and its data
                        // starts after the header and the data reserve.
                        int packed = BitConverter.ToUInt16(cabinet, dataAt + 4), blockAt = dataAt + 8 + dataReserve;
                        if (compression == 0)
                            data.Write(cabinet, blockAt, packed);
                        else if (compression == 1 && cabinet[blockAt] == 'C' && cabinet[blockAt + 1] == 'K')
                            using (var inflate = new DeflateStream(new MemoryStream(cabinet, blockAt + 2, packed - 2), CompressionMode.Decompress))
                                inflate.CopyTo(data);
                        else
                            throw new InvalidDataException($"{cabinetPath}: compression {compression} is not read.");
                        // The next block begins right after this block's packed bytes.
                        dataAt = blockAt + packed;
                    }
                    folders[f] = data.ToArray();
                }
            }

            Directory.CreateDirectory(folder);
            // File entries start at the header's offset and are read one after another, not by
            // index.
            for (int i = 0, fileAt = filesAt; i < fileCount; i++)
            {
                // These are the file's size, its offset within the folder's uncompressed data, and
                // the index of its folder.
                int size = BitConverter.ToInt32(cabinet, fileAt), offset = BitConverter.ToInt32(cabinet, fileAt + 4), folderIndex = BitConverter.ToUInt16(cabinet, fileAt + 8);
                int nameEnd = Array.IndexOf(cabinet, (byte)0, fileAt + 16);
                // The name is the zero-terminated UTF-8 text at +16; backslashes become "/" so
                // that subfolders in the name survive Path.Combine.
                var name = Encoding.UTF8.GetString(cabinet, fileAt + 16, nameEnd - fileAt - 16).Replace('\\', '/');
                var target = Path.Combine(folder, name);
                // Subfolders named in the file's path are created before the file is written.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (var output = File.Create(target))
                    output.Write(folders[folderIndex], offset, size);
                // The next entry begins right after this name's terminating zero.
                fileAt = nameEnd + 1;
            }
            return folder;
        }

        /// <summary>
        /// The package's service in the device's services index (null: none).
        /// </summary>
        public static RicohServiceEntry FindServiceIndex(this XDocument services, string packageName)
        {
            // This returns the first service under the root's index element whose name attribute
            // matches exactly, with a case-sensitive comparison.
            return ServiceOf(services.Root.Elements("index").Elements("service").FirstOrDefault(s => (string)s.Attribute("name") == packageName));
        }

        /// <summary>
        /// The package's service among the device's start and stop entries (null: none).
        /// </summary>
        public static RicohServiceEntry FindServiceByStartStop(this XDocument services, string packageName)
        {
            return ServiceOf(services.Root.Elements("startstop").Elements("service").FirstOrDefault(s => (string)s.Attribute("name") == packageName));
        }

        private static RicohServiceEntry ServiceOf(XElement service)
        {
            // A missing startOrder or stopOrder attribute becomes 0, while a non-integer value
            // makes the explicit cast throw a FormatException.
            return service == null ? null : new RicohServiceEntry { StartOrder = (int?)service.Attribute("startOrder") ?? 0, StopOrder = (int?)service.Attribute("stopOrder") ?? 0 };
        }
    }
}
