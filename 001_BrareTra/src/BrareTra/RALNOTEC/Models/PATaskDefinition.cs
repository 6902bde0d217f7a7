/*
 * Holds one row of task-definition data as plain get/set properties over private fields, with no
 * logic of its own apart from Definition and Validate. TaskDefinitionBlob keeps the stored task as
 * a JSON string, and Definition is a computed view over that same field, so writing either one
 * changes what the other returns. Validate checks nothing and returns a new ValidateResult
 * whatever the property values are.
 */
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
	/// <summary>
	/// This is a MetaData class or AKA Business Class for the TASK DEFINITION table
	/// </summary>
	public partial class PATaskDefinition : IModelValidate
	{
		
		#region "Generated Code for MetaPart"
	
		public PATaskDefinition() {}
		
		#region "Simple Properties"
	
		#region TaskId
		int _TaskId;
		
		public int TaskId
		{
			get { return _TaskId; }
			set { _TaskId = value; }
		}
		
		
		#endregion
		
		#region AssociatedObjectId
			
		int? _AssociatedObjectId;
		
		public int? AssociatedObjectId
		{
			get { return _AssociatedObjectId; }
			set { _AssociatedObjectId = value; }
		}
		#endregion
		
		#region TaskClass
			
		PATaskClass _TaskClass;
		
		public PATaskClass TaskClass
		{
			get { return _TaskClass; }
			set { _TaskClass = value; }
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
		
		#region IsSchedulable
			
		bool _IsSchedulable;
		
		public bool IsSchedulable
		{
			get { return _IsSchedulable; }
			set { _IsSchedulable = value; }
		}
		#endregion
		
		#region SendEmailNotification
			
		bool _SendEmailNotification;
		
		public bool SendEmailNotification
		{
			get { return _SendEmailNotification; }
			set { _SendEmailNotification = value; }
		}
		#endregion
		
		#region TaskDefinitionBlob
			
		/// <summary>
		/// This is also the only backing store for Definition, and a null or empty value here makes
		/// Definition read as null.
		/// </summary>
		string _TaskDefinitionBlob;
		
		public string TaskDefinitionBlob
		{
			get { return _TaskDefinitionBlob; }
			set { _TaskDefinitionBlob = value; }
		}
		#endregion

		/// <summary>
		/// The stored task as an object: the blob read as JSON (null when there is none); setting a
		/// task stores it as the blob, as PATask.ToDefinition writes it.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
		public object Definition
		{
			// Parses the blob again on every read, so edits to the returned JObject are kept only
			// if the object is assigned back through the setter. JObject.Parse throws if the JSON
			// is malformed or its top level is not an object.
			get { return string.IsNullOrEmpty(_TaskDefinitionBlob) ? null : Newtonsoft.Json.Linq.JObject.Parse(_TaskDefinitionBlob); }
			// Assigning null clears the blob. Because of the ignore attributes above, only
			// TaskDefinitionBlob, not this property, is mapped and serialized.
			set { _TaskDefinitionBlob = value == null ? null : Newtonsoft.Json.JsonConvert.SerializeObject(value, Tasks.PATask.DefinitionSettings); }
		}
		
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
		
		#region IsTemporary
			
		bool _IsTemporary;
		
		public bool IsTemporary
		{
			get { return _IsTemporary; }
			set { _IsTemporary = value; }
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
