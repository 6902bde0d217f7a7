/*
 * Rule action that sends an email built from its stored parameters. The EmailInfo property
 * converts between the flat parameter strings and a RuleActionSendEmailInfo object. Reading it
 * splits the comma-separated address strings into lists and caches the result. Setting it trims
 * the object's values and writes them back as strings. Execute and Validate both read through
 * EmailInfo, so once the cache exists they use it rather than rereading the parameters.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Notifications;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net.Mail;

namespace BrareTra.RALNOTEC.Rules
{
    public partial class RuleActionSendEmail : RuleActionImpl
    {
        /// <summary>
        /// Cache for EmailInfo; marked NonSerialized so it is left out of serialization, and after
        /// deserialization it is rebuilt from the parameters on the next read.
        /// </summary>
        [NonSerialized]
        private RuleActionSendEmailInfo _emailInfo;


        public RuleActionSendEmail()
            : base()
        {
        }

        /// <summary>
        /// Stored as the message actions store their text (Subject, Message in the first two
        /// slots), the addresses comma-separated in the other three.
        /// </summary>
        public string From { get { return Parameter4; } set { Parameter4 = value; } }
        public string To { get { return Parameter5; } set { Parameter5 = value; } }
        public string CC { get { return Parameter6; } set { Parameter6 = value; } }
        public string Subject { get { return Parameter1; } set { Parameter1 = value; } }
        public string Message { get { return Parameter2; } set { Parameter2 = value; } }


        /// <summary>
        /// Uses the stage enum's default value, the same earliest stage as the message actions.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return default(PAJobProcessingStage);
            }
        }

        /// <summary>
        /// Hands the mail to the notification service, which sends it through the mail server of
        /// the stored settings; a mail that can't be sent doesn't stop the rules.
        /// </summary>
        internal override bool Execute(Rules.RuleResults result, RuleCriteria criteria)
        {
            // Reads EmailInfo once, which builds the cached object on first use.
            var info = EmailInfo;
            // To joins the stored list, or an empty one, with ReceiverEmails and drops exact
            // duplicates: "a@x" listed in both is sent once, while "A@x" stays separate. A missing
            // CC becomes an empty list.
            new NotificationService(new SettingsRetrieveService()).SendCustomEmail(new CustomEmailInfo
            {
                From = info.From,
                To = (info.To ?? new List<string>()).Concat(ReceiverEmails()).Distinct().ToList(),
                CC = info.CC ?? new List<string>(),
                Subject = info.Subject,
                Message = info.Message
            });
            return true;
        }


        public RuleActionSendEmailInfo EmailInfo
        {
            get
            {
                RuleActionSendEmailInfo emailInfo = new RuleActionSendEmailInfo();
                // After the first read the cached object is returned as is, so later changes to
                // From, To, CC, Subject or Message are not seen until EmailInfo is set again;
                // setting null clears the cache.
                if (_emailInfo == null)
                {
                    emailInfo.From = From;

                    emailInfo.To = null;
                    // Split on commas; the To setter trims each part and drops empty ones, so
                    // "a@x, ,b@x" gives two addresses.
                    if (To != null && To.Length > 0)
                    {
                        // the list is filled before it is set, as for CC, so the setter trims it
                        emailInfo.To = new List<string>(To.Split(','));
                    }

                    emailInfo.CC = null;
                    if (CC != null && CC.Length > 0)
                    {
                        // the list is filled before it is set: the CC setter drops an empty list
                        emailInfo.CC = new List<string>(CC.Split(','));
                    }

                    emailInfo.Subject = Subject;
                    emailInfo.Message = Message;

                    _emailInfo = emailInfo;
                }
                return _emailInfo;
            }
            set
            {
                // Any cached object is dropped first, so setting null only clears the cache and
                // leaves the stored parameters as they were; the next read rebuilds from them.
                if (_emailInfo != null)
                {
                    _emailInfo = null;
                }
                if (value != null)
                {
                    // The given object itself is cached, and the trimming below edits its lists in
                    // place.
                    _emailInfo = value;


                    // Each stored string is reset to null before it is rewritten, so a null value
                    // on the object clears the stored one.
                    From = null;
                    if (_emailInfo.From != null)
                    {
                        From = _emailInfo.From.Trim();
                    }

                    To = null;
                    if (_emailInfo.To != null)
                    {
                        // Walks backwards so RemoveAt does not shift entries not yet visited; ["
                        // a@x ", " ", "b@x"] becomes ["a@x", "b@x"].
                        for (int i = _emailInfo.To.Count - 1; i >= 0; i--)
                        {
                            _emailInfo.To[i] = _emailInfo.To[i].Trim();
                            if (_emailInfo.To[i].Length == 0)
                            {
                                _emailInfo.To.RemoveAt(i);
                            }
                        }
                        // Joins the cleaned entries with commas and no spaces, giving "a@x,b@x";
                        // an empty list leaves To null.
                        foreach (string s in _emailInfo.To)
                        {
                            if (To == null)
                            {
                                To = s.Trim();
                            }
                            else
                            {
                                To = string.Format("{0},{1}", To, s.Trim());
                            }
                        }
                    }

                    CC = null;
                    // A CC list that was empty when assigned to the info object is already null
                    // here, so this block is skipped.
                    if (_emailInfo.CC != null)
                    {
                        for (int i = _emailInfo.CC.Count - 1; i >= 0; i--)
                        {
                            _emailInfo.CC[i] = _emailInfo.CC[i].Trim();
                            if (_emailInfo.CC[i].Length == 0)
                            {
                                _emailInfo.CC.RemoveAt(i);
                            }
                        }
                        foreach (string s in _emailInfo.CC)
                        {
                            if (CC == null)
                            {
                                CC = s.Trim();
                            }
                            else
                            {
                                CC = string.Format("{0},{1}", CC, s.Trim());
                            }
                        }
                    }

                    Subject = null;
                    if (_emailInfo.Subject != null)
                    {
                        Subject = _emailInfo.Subject.Trim();
                    }

                    Message = null;
                    if (_emailInfo.Message != null)
                    {
                        Message = _emailInfo.Message.Trim();
                    }
                }
            }
        }


        /// <summary>
        /// Reads EmailInfo, so it checks the cached object and builds it on first use. From is
        /// checked whatever its value, and each To and CC entry is checked on its own. Both lists
        /// report "destination is invalid", under the keys EmailInfo.To and EmailInfo.CC.
        /// </summary>
        public override ValidateResult Validate()
        {
            ValidateResult vr = new ValidateResult();
            if (!Models.EmailInfo.IsEmailValid(EmailInfo.From))
            {
                vr.AddError(string.Format("{0} source is invalid (\"{1}\").", ActionName, EmailInfo.From), "EmailInfo.From");
            }
            if (EmailInfo.To != null)
            {
                for (int i = 0; i < EmailInfo.To.Count; i++)
                {
                    if (!Models.EmailInfo.IsEmailValid(EmailInfo.To[i]))
                    {
                        vr.AddError(string.Format("{0} destination is invalid (\"{1}\").", ActionName, EmailInfo.To[i]), "EmailInfo.To");
                    }
                }
            }
            if (EmailInfo.CC != null)
            {
                for (int i = 0; i < EmailInfo.CC.Count; i++)
                {
                    if (!Models.EmailInfo.IsEmailValid(EmailInfo.CC[i]))
                    {
                        vr.AddError(string.Format("{0} destination is invalid (\"{1}\").", ActionName, EmailInfo.CC[i]), "EmailInfo.CC");
                    }
                }
            }
            return vr;
        }
    }
}
