/*
 * Client-side user data is held here: User carries identity, network and batching settings,
 * UserAllowance decides whether a job's cost fits within the remaining balances plus their
 * overdrafts, and UserInfo carries profile, group and session details. All three are property bags
 * over their own instance fields, so no call order is required. For XML, each enum property is
 * hidden and mirrored by an int property under the element name, so the XML carries the enum's
 * numeric value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;
using System.Net.Http;
using System.ComponentModel;

namespace BrareTra.RALNOTEC.ClientServices
{
	[Serializable]
	public class User
	{
		#region attributes
		private int _id;
		private string _displayName;
		private string _networkName;
		private string _domain;
		private string _uniqueKey;
		private string _sAMAccountName;
		private PANetworkType _networkType;
		private string _primaryEmail;
		private int _maxPendingJobs;
		private bool _showComments;
		private bool _useLastEntries;
		private List<LastUsedFieldValue> _lastUsedValues;
		private PABatchMode _batchMode;
		private int _batchTimeout;
		private int _maxBatchSize;
		private bool _allowSnooze;
		private bool _allowCostOverride;
		private bool _showCosts;
		private bool _userCanAddCodes;
		private bool _mustResetPINPassword;
		private UserAllowance _allowance;
		private static User _anonymous = null;
		#endregion

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to rebuild a User from XML. Every
		/// field keeps its default (zero, false or null) until its property is set.
		/// </summary>
		public User()
		{
		}

		/// <summary>
		/// A user known by its network name (and domain), with its client settings.
		/// </summary>
		public User(string networkName, string domain, UserSettings settings)
		{
			// Only the three display and snooze flags are copied from settings, and every other
			// setting keeps its default. A null settings argument throws NullReferenceException at
			// the first settings read.
			_networkName = networkName;
			_domain = domain;
			_showComments = settings.ShowComments;
			_showCosts = settings.ShowCosts;
			_allowSnooze = settings.AllowSnooze;
		}

		#region properties
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public string DisplayName
		{
			get { return _displayName; }
			set { _displayName = value; }
		}

		public string NetworkName
		{
			get { return _networkName; }
			set { _networkName = value; }
		}

		public string Domain
		{
			get { return _domain; }
			set { _domain = value; }
		}

		public string UniqueKey
		{
			get { return _uniqueKey; }
			set { _uniqueKey = value; }
		}

		public string SAMAccountName
		{
			get { return _sAMAccountName; }
			set { _sAMAccountName = value; }
		}

		public PANetworkType NetworkType
		{
			get { return _networkType; }
			set { _networkType = value; }
		}

		public string PrimaryEmailAddress
		{
			get { return _primaryEmail; }
			set { _primaryEmail = value; }
		}

		public int MaxPendingJobs
		{
			get { return _maxPendingJobs; }
			set { _maxPendingJobs = value; }
		}

		public bool ShowComments
		{
			get { return _showComments; }
			set { _showComments = value; }
		}

		public bool UseLastEntries
		{
			get { return _useLastEntries; }
			set { _useLastEntries = value; }
		}

		public List<LastUsedFieldValue> LastUsedValues
		{
			get { return _lastUsedValues; }
			set { _lastUsedValues = value; }
		}

		/// <summary>
		/// XmlSerializer skips this property, so the enum is written once, through
		/// BatchModeSerialize.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public PABatchMode BatchMode
		{
			get { return _batchMode; }
			set { _batchMode = value; }
		}

		/// <summary>
		/// BatchMode travels as its int value under the "BatchMode" element and is hidden from
		/// designers and IntelliSense. On reading XML the setter casts without a check, so any int
		/// is stored, including one that names no PABatchMode member.
		/// </summary>
		[System.Xml.Serialization.XmlElement("BatchMode")]
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int BatchModeSerialize
		{
			get { return (int)_batchMode; }
			set { _batchMode = (PABatchMode)value; }
		}
		public int BatchTimeout
		{
			get { return _batchTimeout; }
			set { _batchTimeout = value; }
		}
		public int MaxBatchSize
		{
			get { return _maxBatchSize; }
			set { _maxBatchSize = value; }
		}
		public bool AllowSnooze { get { return _allowSnooze; } set { _allowSnooze = value; } }
		public bool AllowCostOverride { get { return _allowCostOverride; } set { _allowCostOverride = value; } }
		public bool ShowCosts { get { return _showCosts; } set { _showCosts = value; } }
		public bool UserCanAddCodes { get { return _userCanAddCodes; } set { _userCanAddCodes = value; } }
		public bool MustResetPINPassword { get { return _mustResetPINPassword; } set { _mustResetPINPassword = value; } }
		public UserAllowance Allowance { get { return _allowance; } set { _allowance = value; } }
		#endregion

		#region static
		/// <summary>
		/// The getter is fixed at false, and there is no setter, so XmlSerializer leaves it out.
		/// </summary>
		public bool IsAnonymous { get { return false; } }
		#endregion
	}

	/// <summary>
	/// Keeps black-and-white and colour balances apart, each with its own overdraft, so one can run
	/// out while the other still has funds.
	/// </summary>
	/// <summary>
	/// What a user sees and may do at the desktop client.
	/// </summary>
	public class UserSettings
	{
		public bool ShowComments { get; set; }
		public bool ShowCosts { get; set; }
		public bool AllowSnooze { get; set; }
	}

	/// <summary>
	/// Overdrafts count as spendable here. TotalBWBalance and TotalColorBalance each add the
	/// overdraft to the remaining amount, so a remaining 10 with an overdraft of 5 gives 15.
	/// </summary>
	public class UserAllowance : IBalanceChecker
	{
		PAAllowanceType _type;
		decimal _bwBalanceRemaining;
		decimal _colorBalanceRemaining;
		decimal _bwOverdraft;
		decimal _colorOverdraft;
		static UserAllowance _anonymous = null;

		/// <summary>
		/// As with User.BatchMode, the enum is skipped by XmlSerializer and written as an int under
		/// "AllowanceType" through AllowanceTypeSerialize.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public PAAllowanceType Type
		{
			get { return _type; }
			set { _type = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Xml.Serialization.XmlElement("AllowanceType")]
		public int AllowanceTypeSerialize
		{
			get { return (int)_type; }
			set { _type = (PAAllowanceType)value; }
		}

		public decimal BWBalanceRemaining { get { return _bwBalanceRemaining; } set { _bwBalanceRemaining = value; } }
		public decimal ColorBalanceRemaining { get { return _colorBalanceRemaining; } set { _colorBalanceRemaining = value; } }
		public decimal BWBalanceOverdraft { get { return _bwOverdraft; } set { _bwOverdraft = value; } }
		public decimal ColorBalanceOverdraft { get { return _colorOverdraft; } set { _colorOverdraft = value; } }

		public decimal TotalBWBalance { get { return _bwBalanceRemaining + _bwOverdraft; } }
		public decimal TotalColorBalance { get { return _colorBalanceRemaining + _colorOverdraft; } }

		/// <summary>
		/// For BWColorPages a job exceeds the balance only when both checks fall short: the colour
		/// total is below TotalColorUnits times ActualColorUnitCost, and the BW total is below the
		/// whole TotalCost. For example, take a colour total of 7 and 10 colour units at 1 each, so
		/// 7 &lt; 10 holds. With a BW total of 20 against a TotalCost of 15, 20 &lt; 15 fails, so
		/// the result is false. Any other type except None compares only TotalBWBalance with
		/// TotalCost, and a balance equal to the cost passes because the test is strict less-than.
		/// </summary>
		public bool BalanceExceeded(JobCalculations jobCalcs)
		{
// Without an allowance the job never exceeds, whatever the balances hold.
if (_type == PAAllowanceType.None)
				return false;

else if (_type == PAAllowanceType.BWColorPages)
return ((TotalColorBalance < jobCalcs.TotalColorUnits * jobCalcs.ActualColorUnitCost) && (TotalBWBalance < jobCalcs.TotalCost));

			else
return (TotalBWBalance < jobCalcs.TotalCost);
		}
	}

	/// <summary>
	/// The Serializable attribute is for runtime serializers. XmlSerializer instead relies on the
	/// public parameterless constructor and the public read-write properties.
	/// </summary>
	[Serializable]
	public class UserInfo
	{
		private CostModifier _userModifier;
		private DateTimePreference _dateTimePrefs;
		private List<int> _groups;
		private List<Limit> _profileLimits;
		private bool _profileFieldsDefined;
		private List<int> _profileFields;
		private List<CustomFieldValue> _lastUsedValues;
		internal static UserInfo _anonymous;

		/// <summary>
		/// The list fields start as null, not empty, so Groups, ProfileLimits, ProfileFields and
		/// LastUsedValues must be checked before iterating.
		/// </summary>
		public UserInfo()
		{
		}
		public CostModifier UserModifier
		{
			get { return this._userModifier; }
			set { this._userModifier = value; }
		}

		public DateTimePreference DateTimePrefs
		{
			get { return this._dateTimePrefs; }
			set { this._dateTimePrefs = value; }
		}

		public List<int> Groups
		{
			get { return this._groups; }
			set { this._groups = value; }
		}

		public List<Limit> ProfileLimits
		{
			get { return this._profileLimits; }
			set { this._profileLimits = value; }
		}

		public bool ProfileFieldsDefined
		{
			get { return this._profileFieldsDefined; }
			set { this._profileFieldsDefined = value; }
		}

		public List<int> ProfileFields
		{
			get { return _profileFields; }
			set { this._profileFields = value; }
		}

		public List<CustomFieldValue> LastUsedValues
		{
			get { return _lastUsedValues; }
			set { _lastUsedValues = value; }
		}

		/// <summary>
		/// The signed-in user as users/info answers it (UsersController.PopulateUserInfo).
		/// </summary>
		public int ID { get; set; }
		public string Username { get; set; }
		public string Name { get; set; }
		public string TrackingNumbe { get; set; }
		public decimal AccountBalance { get; set; }
		public string Session { get; set; }
		public BrareTra.RALNOTEC.Models.ClientSettings Settings { get; set; }
		public bool IsAdministrator { get; set; }
		public bool IsInternalUser { get; set; }
		public bool IsDomainUser { get; set; }
		/// <summary>
		/// This IsAnonymous can be set, unlike User.IsAnonymous, whose getter is fixed at false.
		/// </summary>
		public bool IsAnonymous { get; set; }
		public string Alias { get; set; }
	}
}
