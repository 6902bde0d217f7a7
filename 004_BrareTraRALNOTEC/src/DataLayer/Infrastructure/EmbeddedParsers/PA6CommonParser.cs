/*
 * Reads an embedded copier's XML configuration and writes its settings onto a copier model and
 * that copier's device configuration. Parse decodes the bytes, unpacks them first if they look
 * like a zip archive, and loads the XML. It makes sure the copier has a configuration object, then
 * reads the general, UI, functions, activities and BrareTra sections in a fixed order. Last it
 * calls the virtual custom step that subclasses override. Each section reader returns quietly when
 * the KonicaMFPConfig root or its own element is absent. The protected fields carry the document,
 * copier and configuration between the steps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer.Infrastructure.EmbeddedParsers
{
    class PA6CommonParser
    {
        /// <summary>
        /// Set by Parse. Subclasses may read it and change it in place during ParseCustom.
        /// </summary>
        protected XDocument _configDoc;
        protected EmbeddedCopier _copier;
        protected EmbeddedConfiguration _config;
        protected IMigrateRepository _migrateRepository;

        /// <summary>
        /// Must run before any section reader, because the readers dereference _configDoc, _copier
        /// and _config, which are set here. Invalid XML makes XDocument.Parse throw, and
        /// non-numeric text in an integer attribute makes Int32.Parse throw. When that happens, the
        /// sections already processed stay applied to the copier.
        /// </summary>
        public void Parse(IMigrateRepository migrateRepository, byte[] configData, EmbeddedCopier copier)
        {
            _migrateRepository = migrateRepository;
            string xml = Encoding.UTF8.GetString(configData);
            // A zip archive begins with the bytes 'P' 'K', and these decode unchanged as UTF-8
            // text. When the text starts with them, it is replaced by what ZipArchiveLib returns
            // for the name embedded.
            if (xml.StartsWith("PK"))
                xml = ZipArchiveLib.StringFromArchive(xml, "embedded");

            _configDoc = XDocument.Parse(xml);
            _copier = copier;
            _config = copier.DeviceConfiguration;

            // A copier without a configuration gets a new one attached to it, so the UI reader can
            // write into _config without a null check.
            if (_config == null)
            {
                _config = new EmbeddedConfiguration();
                copier.DeviceConfiguration = _config;                                              
            }
            
            ParseGeneral();
            ParseUI();
            ParseFunctions();                
            ParseActivities();
            ParseBrareTra();

            // Runs last, so a subclass sees everything the common sections set and can overwrite
            // it.
            ParseCustom();
        }

        private void ParseGeneral()
        {
            var xml = _configDoc.Element("KonicaMFPConfig");
            if (xml == null) return;

            var general = xml.Element("General");
            if (general == null) return;

            foreach(XAttribute attr in general.Attributes())
            {
                // Only CopierType is used, and any other attribute is skipped. XName.ToString
                // includes the namespace in braces, so a namespaced attribute never matches.
                switch(attr.Name.ToString())
                {
                    case "CopierType":
                        // The attribute holds the enum's integer value; for example,
                        // CopierType="2" becomes (CopierType)2. Enum.ToObject also accepts numbers
                        // that match no declared member.
                        _copier.CopierType = (CopierType) Enum.ToObject(typeof (CopierType), Int32.Parse(attr.Value));
                        break;
                }
            }
        }

        private void ParseUI()
        {
            var xml = _configDoc.Element("KonicaMFPConfig");
            if (xml == null) return;

            var ui = xml.Element("UI");
            if (ui == null) return;

            foreach (XAttribute attr in ui.Attributes())
            {
                // Attributes are applied in document order, and their names must match exactly,
                // including case. Each enum-valued attribute goes through Int32.Parse and
                // Enum.ToObject, as in ParseGeneral.
                switch (attr.Name.ToString())
                {
                    case "PasswordExpiry":
                        _config.PasswordExpiry = Int32.Parse(attr.Value);
                        break;
                    case "PasswordExpiryUnit":
                        _config.PasswordExpiryUnit = (PeriodUnitType)Enum.ToObject(typeof(PeriodUnitType), Int32.Parse(attr.Value));
                        break;
                    case "CardMode":
                        _config.CardMode = (CopierCardModeType)Enum.ToObject(typeof(CopierCardModeType), Int32.Parse(attr.Value));
                        break;
                    case "MenuMode":
                        _config.MenuMode = (CopierBypassMenuType)Enum.ToObject(typeof(CopierBypassMenuType), Int32.Parse(attr.Value));
                        break;
                    case "Title":
                        _config.HomeScreenTitle = attr.Value;
                        break;
                    case "ServerUrl":
                        _config.ServerUrl = attr.Value;
                        break;
                    case "ServerCacheUrl":
                        _config.ServerCacheUrl = attr.Value;
                        break;
                    case "ServerCacheTransmitMode":
                        _config.ServerCacheTransmitMode = (CopierCacheTransmitType)Enum.ToObject(typeof(CopierCacheTransmitType), Int32.Parse(attr.Value));
                        break;
                    case "MessagePositionX":
                        _config.MessagePositionX = Int32.Parse(attr.Value);
                        break;
                    case "MessagePositionY":
                        _config.MessagePositionY = Int32.Parse(attr.Value);
                        break;
                    case "MessageFontSize":
                        _config.MessageSize = (MessageSize)Enum.ToObject(typeof(MessageSize), Int32.Parse(attr.Value));
                        break;
                    case "DefaultEmailAddress":
                        _config.DefaultEmailAddress = attr.Value;
                        break;
                    case "ScanFileNameMode":
                        _config.ScanFileNameMode =(CopierScanFileNameModeType)Enum.ToObject(typeof(CopierScanFileNameModeType), Int32.Parse(attr.Value));
                        break;
                    case "ScanShowPreview":
                        // bool.Parse accepts only the text true or false, ignoring case, and
                        // throws on anything else. The Enabled flags in the other readers use
                        // TryParse instead and fall back to false.
                        _config.ScanShowPreview = bool.Parse(attr.Value);
                        break;
                    case "AccountTransferCertifyMode":
                        _config.AccountTransferCertifyMode = (CopierAccountTransferModeType) Enum.ToObject(
                            typeof (CopierAccountTransferModeType), Int32.Parse(attr.Value));
                        break;
                    case "ToggleMethod":
                        _config.CancelJobToggleMethod = (CopierCancelJobToggleMethodType) Enum.ToObject(
                            typeof (CopierCancelJobToggleMethodType), Int32.Parse(attr.Value));
                        break;
                    case "EnterPressed":
                        _config.CancelJobEnterPressed = bool.Parse(attr.Value);
                        break;
                    case "PageCountMethod":
                        _config.CancelJobPageCountMethod = (CopierCancelJobPageCountMethodType)Enum.ToObject(
                            typeof(CopierCancelJobPageCountMethodType), Int32.Parse(attr.Value));
                        break;
                }
            }

            // Color is handled after the loop. When the attribute is absent, BackColor keeps
            // whatever value the configuration already had.
            if (ui.Attribute("Color") != null)
            {
                _config.BackColor = (CopierColorType) Enum.ToObject(typeof (CopierColorType), Int32.Parse(ui.Attribute("Color").Value));
            }

        }

        private void ParseFunctions()
        {
            var xml = _configDoc.Element("KonicaMFPConfig");
            if (xml == null) return;

            var funcs = xml.Element("Functions");
            if (funcs == null) return;

            // Fixed set of fifteen functions. Each is looked up as a child element named by the
            // enum member's text; for example, CopierFunctions.ScanToUsb matches <ScanToUsb
            // Enabled="true"/>.
            var funcTypes = new[]
                                {
                                    new FunctionDefinition {FunctionType = CopierFunctions.Fax},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ScanToBox},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ScanToUsb},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ScanToPC},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ScanToUrl},
                                    new FunctionDefinition {FunctionType = CopierFunctions.Copy},
                                    new FunctionDefinition {FunctionType = CopierFunctions.Print},
                                    new FunctionDefinition {FunctionType = CopierFunctions.Ai},
                                    new FunctionDefinition {FunctionType = CopierFunctions.Email},
                                    new FunctionDefinition {FunctionType = CopierFunctions.Browser},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ABP},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ABPAuto},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ScanToAi},
                                    new FunctionDefinition {FunctionType = CopierFunctions.ScanToNetwork},
                                    new FunctionDefinition {FunctionType = CopierFunctions.Scan}
                                };

            // The list is replaced rather than merged, so each listed function appears once, in
            // array order, whether or not the XML mentions it. When there is no Functions element,
            // the method returns earlier and the copier's previous list stays.
            _copier.Functions = new List<FunctionDefinition>();

            foreach(var func in funcTypes)
            {
                var fe = funcs.Element(func.FunctionType.ToString());
                if (fe != null)
                {
                    bool value;
                    // Casting a missing attribute to string gives null, and TryParse fails on null
                    // or on text that is not true or false. Either way the function is disabled.
                    if (bool.TryParse((string)fe.Attribute("Enabled"), out value)) func.IsEnabled = value;
                    else func.IsEnabled = false;
                }
                else
                {
                    func.IsEnabled = false;
                }
                _copier.Functions.Add(func);
            }
        }

        private void ParseActivities()
        {
            var xml = _configDoc.Element("KonicaMFPConfig");
            if (xml == null) return;

            var acts = xml.Element("Activities");
            if (acts == null) return;

            // Fixed set of twelve activities, each matched to a child element named after its enum
            // member, as in ParseFunctions.
            var actTypes = new[]
                               {
                                   new ActivityDefinition {ActivityType = ActivityTypes.Color_MonoCopy},
                                   new ActivityDefinition {ActivityType = ActivityTypes.Color_MonoFax},
                                   new ActivityDefinition {ActivityType = ActivityTypes.Color_MonoPrint},
                                   new ActivityDefinition {ActivityType = ActivityTypes.Color_MonoScan},
                                   new ActivityDefinition {ActivityType = ActivityTypes.Color_MonoEmail},
                                   new ActivityDefinition {ActivityType = ActivityTypes.AdditionalInformation},
                                   new ActivityDefinition {ActivityType = ActivityTypes.A3JobSplit},
                                   new ActivityDefinition {ActivityType = ActivityTypes.PunchHoleJobSplit},
                                   new ActivityDefinition {ActivityType = ActivityTypes.FinisherBinJobSplit},
                                   new ActivityDefinition {ActivityType = ActivityTypes.StapleJobSplit},
                                   new ActivityDefinition {ActivityType = ActivityTypes.FoldFinisherJobSplit},
                                   new ActivityDefinition {ActivityType = ActivityTypes.BlackWhiteReversalJobSplit}
                               };

            // Replaced only when an Activities element exists. Each of the twelve entries is then
            // added once, in array order, with defaults for any that the XML omits.
            _copier.Activities = new List<ActivityDefinition>();

            foreach (var act in actTypes)
            {
                var ae = acts.Element(act.ActivityType.ToString());
                if (ae != null)
                {
                    bool value;
                    if (bool.TryParse((string)ae.Attribute("Enabled"), out value)) act.IsEnabled = value;
                    else act.IsEnabled = false;

                    decimal price;
                    // Negative or unreadable prices become zero. For example, Price="-1.5" parses
                    // but fails the non-negative check, and Price="abc" fails to parse, so both
                    // give 0.
                    if ((decimal.TryParse((string)ae.Attribute("Price"), out price)) && (price >= 0))  act.Price = price;
                    else act.Price = 0;
                }
                else
                {
                    act.IsEnabled = false;
                    act.Price = 0;
                }
                _copier.Activities.Add(act);
            }
        }

        private void ParseBrareTra()
        {
            var xml = _configDoc.Element("KonicaMFPConfig");
            if (xml == null) return;

            var pa = xml.Element("BrareTra");
            if (pa == null) return;

            // Only Enabled is used, and text other than true or false turns the flag off instead
            // of throwing. When the attribute is absent, IsBrareTraEnabled keeps its previous
            // value.
            foreach (XAttribute attr in pa.Attributes())
            {
                switch (attr.Name.ToString())
                {
                    case "Enabled":
                        bool enabled;
                        if (bool.TryParse(attr.Value, out enabled))
                            _copier.IsBrareTraEnabled = enabled;
                        else
                            _copier.IsBrareTraEnabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Hook for device-specific handling, called after the common sections with every protected
        /// field filled in. It does nothing here.
        /// </summary>
        protected virtual void ParseCustom()
        {
        }
    }
}
