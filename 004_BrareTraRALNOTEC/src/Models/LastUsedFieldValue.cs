/*
 * Pairs a field id with the id of its last used value.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
	[Serializable]
	public class LastUsedFieldValue
	{
		public int FieldId { get; set; }

		public int ValueId { get; set; }
	}
}
