/*
 * Turns raw card reader input into a card string according to the chosen reader format, and
 * validates the custom format setting. ParseCard first passes the input through ValidateTrackData,
 * then dispatches on the format. Track 2 data is split on control markers, serial input is
 * trimmed, parity input is filtered and masked, and unknown or unlisted formats are cleaned by
 * CheckCardData.
 */
using System;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.GlobalResources;
using BrareTra.RALNOTEC.Web.Utility;


namespace BrareTra.RALNOTEC.Models
{
    public partial class CardReaderSettings : IModelValidate
    {
        #region Members

        private PACardReaderFormat _myCardReaderFormat;
        private string myCardReaderCustom;

        #endregion // Members

        #region Properties

        public PACardReaderFormat CardReaderFormat
        {
            get { return _myCardReaderFormat; }
            set { _myCardReaderFormat = value; }
        }

        public string CardReaderCustom
        {
            get { return myCardReaderCustom; }
            set { myCardReaderCustom = value; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// cardDataEncoded is only handed to ValidateTrackData, and the branches parse cardData
        /// itself, except Track 2, which splits the tracks value instead.
        /// </summary>
        public string ParseCard(string cardData, bool cardDataEncoded = false)
        {
            string tracks;
            if (ValidateTrackData(cardData, cardDataEncoded, out tracks))
            {
                switch (_myCardReaderFormat)
                {
                    //Standard Unknown - just strip control/invalid characters
                    case PACardReaderFormat.Unknown:
                        return CheckCardData(cardData);
                    //Standard Mag-Stripe Track 2
                    case PACardReaderFormat.MagStripeTrack2:
                        //Split Tracks
                        string[] spl = tracks.Split('\x0B');
                        // Example: X, 0x0B, 1234, 0x0F splits into two parts and yields 1234; with
                        // three parts the middle one is returned trimmed, and any other count
                        // gives an empty string.
                        switch (spl.Length)
                        {
                            case 2:
                                // If the second part has no \x0F, an empty string is returned.
                                int markerIndex = spl[1].IndexOf("\x0F");
                                return markerIndex < 0 ? string.Empty : spl[1].Substring(0, markerIndex).Trim();
                            case 3:
                                return spl[1].Trim();
                            default:
                                return string.Empty;
                        }
                    //Serial / COM
                    case PACardReaderFormat.Serial:
                        return cardData.Trim();
                    //Parity Check
                    case PACardReaderFormat.ParityCheck:
                        // Keeps only characters whose low eight bits hold an even number of set
                        // bits, then clears bit 7 so each result is 7-bit: 0x41 (two bits set)
                        // stays 'A', while 0xC1 (three bits set) is dropped.
                        return cardData.Where(c => ((((c >> 7) ^ (c >> 6) ^ (c >> 5) ^ (c >> 4) ^ (c >> 3) ^ (c >> 2) ^ (c >> 1) ^ c) & 0x01) == 0)).Aggregate(String.Empty,
                                                                                                        (current, c) => current + (char)(c & Convert.ToByte("01111111", 2))).
                                                                                            Trim();
                    //Standard Unknown - just strip control/invalid characters
                    default:
                        return CheckCardData(cardData);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the MagStripeCustom format checks CardReaderCustom, and the message from
        /// ValidateCardDataObj becomes the error; every other format gets an empty result.
        /// </summary>
        public ValidateResult Validate()
        {
            string errCardData;
            if (CardReaderFormat == PACardReaderFormat.MagStripeCustom && !ValidateCardDataObj(CardReaderCustom, out errCardData))
                return new ValidateResult { Error = errCardData };
            return new ValidateResult();
        }

        /// <summary>
        /// Upper-cases each character and keeps letters, numeric characters and '.', dropping
        /// spaces, other punctuation and control characters, so "ab-1. x" becomes "AB1.X". Null
        /// input is treated as empty, and if the loop throws, the unfiltered input is returned.
        /// </summary>
        private string CheckCardData(string cardData)
        {
            {
                var tray = cardData ?? string.Empty;
                try
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (char c in tray)
                    {
                        Char letter = Char.ToUpper(c);
                        if (Char.IsNumber(letter))
                            sb.Append(letter);
                        else if (Char.IsLetter(letter))
                            sb.Append(letter);
                        else if (Char.IsPunctuation(letter))
                            if (letter == '.')
                                sb.Append(letter);
                    }
                    return sb.ToString().Trim();
                }
                catch
                {
                    //ignored
                }
                //Standard Unknown - just strip control/invalid characters
                return tray;
            }
        }

        /// <summary>
        /// Copies cardData into tracks and reports success; on an exception tracks is null and the
        /// result false, which makes ParseCard return an empty string.
        /// </summary>
        private bool ValidateTrackData(string cardData, bool cardDataEncoded, out string tracks)
        {
            try
            {
                tracks = cardData;
                return true;
            }
            catch
            {
                tracks = null;
                return false;
            }
        }

        #endregion // Methods
    }
}
