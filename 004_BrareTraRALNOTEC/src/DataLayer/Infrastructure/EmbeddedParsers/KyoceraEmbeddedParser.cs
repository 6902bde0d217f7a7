/*
 * Adds stapler pricing to the shared parse. After the common sections are read, it looks for a
 * Stapler element under the KonicaMFPConfig root and copies its Price onto the copier. Where the
 * element or its price is missing or unreadable, it writes default values into the in-memory
 * document instead.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer.Infrastructure.EmbeddedParsers
{
    class KyoceraEmbeddedParser : PA6CommonParser
    {
        protected override void ParseCustom()
        {
            XElement kIninfo = _configDoc.Element("KonicaMFPConfig");
            if (kIninfo != null)
            {
                var staplerElement = _configDoc.Element("KonicaMFPConfig").Element("Stapler");            
                if (staplerElement == null)
                {
                    // A missing Stapler element is added as disabled, priced 0.00 and with zero
                    // usage, and the copier's stapler price is not set.
                    staplerElement = new XElement("Stapler", XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance"), 
                        new XAttribute("Enabled", "false"), 
                        new XAttribute("Price", "0.00"), 
                        new XAttribute("UsageCount", "0"));
                        _configDoc.Element("KonicaMFPConfig").Add(staplerElement);
                }
                else
                {
                    XAttribute staplerPrice = staplerElement.Attribute("Price");
                    decimal stapPri=0;
                    if (staplerPrice != null)
                    {
                        // Only a price that parses reaches the copier. An unparsable price is
                        // rewritten to 0.00 in the document, and the copier's stapler price is
                        // left unchanged.
                        if (Decimal.TryParse(staplerPrice.Value, out stapPri)) _copier.StaplerPrice = stapPri;
                        else staplerPrice.Value = "0.00";
                    }
                    else
                    {
                        staplerPrice = new XAttribute("Price", "0.00");
                        staplerElement.Add(staplerPrice);
                    }
                }            
            }
        }
    }
}
