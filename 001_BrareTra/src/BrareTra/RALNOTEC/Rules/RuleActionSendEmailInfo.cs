/*
 * Email details for the send-email action, with setters that normalize input. Strings are trimmed,
 * and address lists are trimmed in place with blank entries removed. A CC list left empty becomes
 * null, while an empty To list stays an empty list. Validation checks the sender and each To
 * address.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Rules
{
    [Serializable]
    public class RuleActionSendEmailInfo : IModelValidate
    {
        private string _from;
        private List<string> _to;
        private List<string> _cc;
        private string _subject;
        private string _message;


        public string From
        {
            get
            {
                return _from;
            }
            set
            {
                _from = value;
                if (_from != null)
                {
                    _from = _from.Trim();
                }
            }
        }

        public List<string> To
        {
            get
            {
                return _to;
            }
            set
            {
                // The previous list is cleared in place before it is dropped, so any other holder
                // of that list sees it emptied.
                if (_to != null)
                {
                    _to.Clear();
                    _to = null;
                }
                if (value != null)
                {
                    // The given list is kept, not copied, and edited in place; a null entry makes
                    // Trim throw NullReferenceException.
                    _to = value;
                    // Walks backwards so RemoveAt does not shift unvisited entries; [" a@x", "",
                    // "b@x "] becomes ["a@x", "b@x"].
                    for (int i = _to.Count - 1; i >= 0; i--)
                    {
                        _to[i] = _to[i].Trim();
                        if (_to[i].Length == 0)
                        {
                            _to.RemoveAt(i);
                        }
                    }
                }
            }
        }

        public List<string> CC
        {
            get
            {
                return _cc;
            }
            set
            {
                if (_cc != null)
                {
                    _cc.Clear();
                    _cc = null;
                }
                if (value != null)
                {
                    _cc = value;
                    for (int i = _cc.Count - 1; i >= 0; i--)
                    {
                        _cc[i] = _cc[i].Trim();
                        if (_cc[i].Length == 0)
                        {
                            _cc.RemoveAt(i);
                        }
                    }
                    // Unlike To, a CC list left with no entries is stored as null, so [" "] gives
                    // null.
                    if (_cc.Count == 0)
                    {
                        _cc = null;
                    }
                }
            }
        }

        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                _subject = value;
                if (_subject != null)
                {
                    _subject = _subject.Trim();
                }
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                if (_message != null)
                {
                    _message = _message.Trim();
                }
            }
        }


        public ValidateResult Validate()
        {
            ValidateResult sr = new ValidateResult();
            // CC is not checked here. From is checked even when null, and each To entry is checked
            // on its own, with errors under the keys From and To.
            if (!EmailInfo.IsEmailValid(From))
            {
                sr.AddError(string.Format("\"{0}\"  is not a valid email address.", From), "From");
            }
            if (To != null)
            {
                for (int i = 0; i < To.Count; i++)
                {
                    if (!EmailInfo.IsEmailValid(To[i]))
                    {
                        sr.AddError(string.Format("\"{0}\"  is not a valid email address.", To[i]), "To");
                    }
                }
            }
            return sr;
        }
    }
}
