/*
 * Serializable record for one process, keyed by its name, with an ignore switch and an integer of
 * behavior flags.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	using System;

	[Serializable]
    public class Application
    {
        public String ProcessName { get; set; }

        public bool Ignore { get; set; }

        public int BehaviorFlags { get; set; }
    }
}
