/*
 * A plain menu entry with a numeric id, a display title and a page type.
 */
using System;

namespace SydeTra.Views.Home
{
	public class MdPageMenuItem
	{
		public MdPageMenuItem()
		{
		}
        public int Id { get; set; }
        public string Title { get; set; }
        public Type TargetType { get; set; }
    }
}
