/*
 * Runs the shared embedded-configuration parse unchanged; its custom step adds nothing, so only
 * the common sections are read.
 */
using System.Xml.XPath;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.Utils;

namespace BrareTra.RALNOTEC.DataLayer.Infrastructure.EmbeddedParsers
{
    class HPEmbeddedParser : PA6CommonParser
    {
        protected override void ParseCustom()
        {
        }
    }
}
