/*
 * Holds one row of task-schedule data as plain get/set properties over private fields. These cover
 * the repeat pattern (repeat type, quarterly type, day of week, and the month, day, hour, minute
 * and second numbers), a name, run times and creator details. No property checks or converts its
 * value, and Validate returns a new ValidateResult whatever they hold, so any range rules for the
 * repeat numbers lie with the code that reads them. A new instance starts with Enabled and
 * OwnsTask true and every other field at its type default.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
	/// <summary>
	/// This is a MetaData class or AKA Business Class for the TASK SCHEDULE table
	/// </summary>
	public partial class PATaskSchedule : IModelValidate
	{
		
		#region "Generated Code for MetaPart"
	
		public PATaskSchedule() {}
		
		#region "Simple Properties"
	
		#region TaskScheduleId
		int _TaskScheduleId;
		
		public int TaskScheduleId
		{
			get { return _TaskScheduleId; }
			set { _TaskScheduleId = value; }
		}
		
		
		#endregion
		
		#region TaskId
			
		int _TaskId;
		
		public int TaskId
		{
			get { return _TaskId; }
			set { _TaskId = value; }
		}
		#endregion
		
		#region QuarterlyType
			
		PADateTimeQuarterlyType _QuarterlyType;
		
		public PADateTimeQuarterlyType QuarterlyType
		{
			get { return _QuarterlyType; }
			set { _QuarterlyType = value; }
		}
		#endregion
		
		#region RepeatDayOfWeek
			
		PADateTimeDayOfWeek _RepeatDayOfWeek;
		
		public PADateTimeDayOfWeek RepeatDayOfWeek
		{
			get { return _RepeatDayOfWeek; }
			set { _RepeatDayOfWeek = value; }
		}
		#endregion
		
		#region RepeatType
			
		PADateTimeRepeatType _RepeatType;
		
		public PADateTimeRepeatType RepeatType
		{
			get { return _RepeatType; }
			set { _RepeatType = value; }
		}
		#endregion
		
		#region RepeatMonth
			
		/// <summary>
		/// These are plain ints with no bounds enforced here. A freshly constructed schedule has 0
		/// in RepeatMonth, RepeatDay, RepeatHour, RepeatMinute and RepeatSecond.
		/// </summary>
		int _RepeatMonth;
		
		public int RepeatMonth
		{
			get { return _RepeatMonth; }
			set { _RepeatMonth = value; }
		}
		#endregion
		
		#region RepeatDay
			
		int _RepeatDay;
		
		public int RepeatDay
		{
			get { return _RepeatDay; }
			set { _RepeatDay = value; }
		}
		#endregion
		
		#region RepeatHour
			
		int _RepeatHour;
		
		public int RepeatHour
		{
			get { return _RepeatHour; }
			set { _RepeatHour = value; }
		}
		#endregion
		
		#region RepeatMinute
			
		int _RepeatMinute;
		
		public int RepeatMinute
		{
			get { return _RepeatMinute; }
			set { _RepeatMinute = value; }
		}
		#endregion
		
		#region RepeatSecond
			
		int _RepeatSecond;
		
		public int RepeatSecond
		{
			get { return _RepeatSecond; }
			set { _RepeatSecond = value; }
		}
		#endregion
		
		#region Name
			
		string _Name;
		
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		#endregion
		
		#region Enabled
			
		/// <summary>
		/// Initialized to true, so a schedule built with the parameterless constructor counts as
		/// enabled until it is set otherwise.
		/// </summary>
		bool _Enabled = true;
		
		public bool Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; }
		}
		#endregion
		
		#region NextRun
			
		/// <summary>
		/// Nullable, so null means no time is recorded. New instances start with both NextRun and
		/// LastRun null.
		/// </summary>
		DateTime? _NextRun;
		
		public DateTime? NextRun
		{
			get { return _NextRun; }
			set { _NextRun = value; }
		}
		#endregion
		
		#region LastRun
			
		DateTime? _LastRun;
		
		public DateTime? LastRun
		{
			get { return _LastRun; }
			set { _LastRun = value; }
		}
		#endregion
		
		#region CreatorId
			
		int? _CreatorId;
		
		public int? CreatorId
		{
			get { return _CreatorId; }
			set { _CreatorId = value; }
		}
		#endregion
		
		#region CreatorName
			
		string _CreatorName;
		
		public string CreatorName
		{
			get { return _CreatorName; }
			set { _CreatorName = value; }
		}
		#endregion
		
		#region OwnsTask
			
		/// <summary>
		/// Like Enabled, this defaults to true for new instances.
		/// </summary>
		bool _OwnsTask = true;
		
		public bool OwnsTask
		{
			get { return _OwnsTask; }
			set { _OwnsTask = value; }
		}
		#endregion
		#endregion
	
		#endregion
		public ValidateResult Validate()
		{
		    return new ValidateResult();
		}
	}
}
