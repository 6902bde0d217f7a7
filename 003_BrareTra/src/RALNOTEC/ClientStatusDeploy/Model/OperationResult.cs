/*
 * Operation outcome enum whose only member is Success, valued zero.
 */
namespace BrareTra.RALNOTEC.ClientStatusDeploy.Model
{
    internal enum OperationResult
    {
        Success = 0
    }
}
