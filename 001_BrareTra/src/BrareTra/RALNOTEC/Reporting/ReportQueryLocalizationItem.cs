/*
 * Mutable holder for a key, a value and a localization flag. It has public setters and no
 * validation, so fields start as null, null and false until assigned.
 */
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Reporting {
    public class ReportQueryLocalizationItem {
        private string key;
        private string value;
        /// <summary>
        /// Defaults to false and changes only through the IsLocalized setter. No other member reads
        /// or writes it.
        /// </summary>
        private bool isLocalized;

        public string Key {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.key;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.key = value;
            }
        }

        public string Value {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.value = value;
            }
        }

        public bool IsLocalized {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.isLocalized;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.isLocalized = value;
            }
        }
    }
}
