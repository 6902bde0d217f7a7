/*
 * A rule condition that carries two time-of-day values and a static string-to-TimeSpan converter.
 * Evaluate returns true for any criteria, ValidOperators and Validate return null, and the TimeOne
 * and TimeTwo getters return TimeSpan.Zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using BrareTra.RALNOTEC.Rules;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleConditionTime : RuleConditionImpl {
        
        /// <summary>
        /// No initializer is given here, so this field starts out as null.
        /// </summary>
        private static List<RuleOperatorType> validOperators;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionTime() { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Evaluate(RuleCriteria criteria) {
            return true;
        }
        
        public override IReadOnlyList<RuleOperatorType> ValidOperators {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ValidateResult Validate() {
            return null;
        }
        
        /// <summary>
        /// The setter keeps nothing, so a value assigned here reads back as TimeSpan.Zero, as does
        /// TimeTwo.
        /// </summary>
        public TimeSpan TimeOne {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(TimeSpan);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }
        
        public TimeSpan TimeTwo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(TimeSpan);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }
        
        /// <summary>
        /// Returns TimeSpan.Zero for any input, null included, because toConvert is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan StringToTime(string toConvert) {
            return default(TimeSpan);
        }
    }
}
