/*
 * Carries a group search: its text, its membership type, and whether ancestors count, which starts
 * as true.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class GroupSearchCriteria
    {
        public string SearchText { get; set; }
        public PAGroupMembershipType Type { get; set; }

        public bool IncludeAncestors { get; set; } = true; //true is default
    }
}
