/*
 * Holds whether limits come from the profile, plus a list of limits; Clone copies both into a new
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using SysDebug = System.Diagnostics.Debug;
using SysConsole = System.Diagnostics.Debug;
using SysDiag = System.Diagnostics;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
	public class LimitSettings
	{
		private bool _UseLimitsFromProfile = false;

		private List<Limit> _Limits = new List<Limit>();

		public bool UseLimitsFromProfile
		{
			get { return _UseLimitsFromProfile; }
			set { _UseLimitsFromProfile = value; }
		}

		public List<Limit> Limits
		{
			get { return _Limits; }
			set { _Limits = value; }
		}

		public LimitSettings Clone()
		{
			LimitSettings limitSettings = new LimitSettings();
			limitSettings.UseLimitsFromProfile = UseLimitsFromProfile;
			// ToList builds a new list, so adding or removing items on the clone leaves the
			// original's list unchanged; a null list stays null.
			limitSettings.Limits = Limits?.ToList();
			return limitSettings;
		}
	}
}
