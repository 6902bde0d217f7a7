/*
 * Holds a person record made of an id and an email string.
 */
#region Using
using System;
#endregion

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    class GooglePersonResponse
    {
        public String id { get; set; }
        public String email { get; set; }
    }
}
