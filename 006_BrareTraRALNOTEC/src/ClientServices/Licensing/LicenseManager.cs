/*
 * Keeps one process-wide cached licence in static fields and re-verifies it through
 * LicenseValidator when it is missing, older than four hours, or a refresh is forced. A one-slot
 * semaphore guards the cache: a first brief hold decides whether to refresh, and a second hold,
 * taken on every call, performs the verification. Each failure is logged and swallowed, so callers
 * always get the last licence held, which is null until a verification succeeds.
 */
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices.Licensing
{
    abstract class LicenseManager
    {
        /// <summary>
        /// Shared by every caller; only the second locked section of GetCheckLicenseAsync writes
        /// it.
        /// </summary>
        static ProductLicense _lic = null;
        static SemaphoreSlim _licLock = new SemaphoreSlim(1, 1);
        static DateTime _lastCheck = DateTime.MinValue;
        static ILogger _log = LogManager.GetCurrentClassLogger();
        static LicenseManager _Manager;

        public static async Task<ProductLicense> GetLicenseAsync()
        {
            return await GetCheckLicenseAsync(false).ConfigureAwait(false);
        }

        public static async Task<ProductLicense> GetCheckLicenseAsync(bool forceRefresh = false)
        {
            bool shouldRefresh = false;
            try
            {
                // Example: last check at 08:00 and a call at 12:30 gives 4.5 hours, over 4, so
                // this path is taken. A forced call skips it, because the second section refreshes
                // anyway.
                if (!forceRefresh && ((_lic == null) || (_licLock.CurrentCount == 0) || ((DateTime.Now - _lastCheck).TotalHours > 4)))
                {
                    await _licLock.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        if ((_lic == null) || (_licLock.CurrentCount == 0) || ((DateTime.Now - _lastCheck).TotalHours > 4))
                        {
                            shouldRefresh = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex, "Error checking license state");
                    }
                    finally
                    {
                        _licLock.Release();
                    }
                }

                // Taken even when no refresh is due, so concurrent callers wait behind a
                // verification in progress and then read its result.
                await _licLock.WaitAsync().ConfigureAwait(false);
                try
                {
                    //use checklicense to determine if we should refresh the license object

                    if (shouldRefresh || forceRefresh)
                    {
                        LicenseValidateResult result;
                        result = await LicenseValidator.VerifyLicense().ConfigureAwait(false);
                        // If VerifyLicense throws, neither field changes, and because _lastCheck
                        // keeps its old value the next call tries again.
                        _lic = result.License;
                        _lastCheck = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex, "Error checking license state");
                }
                finally
                {
                    _licLock.Release();
                }
            }
            catch(Exception ex)
            {
                _log.Error(ex, "Unable to aquire semephore");
            }
            return _lic;

        }

        /// <summary>
        /// Checks the licence again (forced: whatever is cached); asked to reply immediately, the
        /// check runs on and the licence held now is returned at once.
        /// </summary>
        public static async Task<ProductLicense> RefreshLatestLicensingAsync(bool force, bool replyImmediately)
        {
            var check = GetCheckLicenseAsync(force);
            // The task from the line above is not awaited on this path, so _lic is read as soon as
            // GetCheckLicenseAsync first yields and may be the old licence.
            return replyImmediately ? _lic : await check.ConfigureAwait(false);
        }


    }
}
