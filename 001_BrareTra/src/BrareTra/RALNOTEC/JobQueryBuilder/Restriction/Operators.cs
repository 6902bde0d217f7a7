// The namespace In.cs imports; none of its types is called.
namespace BrareTra.RALNOTEC.JobQueryBuilder.Operators
{
}
