/*
 * Marks view models that expose a parameterless Refresh operation.
 */
using DbMaint.Models;

namespace DbMaint.ViewModels;

internal interface IRefreshable
{
    void Refresh();
}
