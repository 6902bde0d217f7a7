/*
 * Column for a single custom field, adding the field's numeric id and its own result key.
 */
namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	internal class CustomFieldColumn : Column
	{
		private int _customFieldId;

		public override string ResultKey
		{
			get
			{
				return null;
			}
		}

		public int FieldId
		{
			get
			{
				return 0;
			}
			private set
			{
			}
		}
	}
}
