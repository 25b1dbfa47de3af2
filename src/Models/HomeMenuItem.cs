/*
 * A menu entry with a type id, a title and a list of child entries, so menus can nest.
 */
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class HomeMenuItem
    {
        public HomeMenuItem()
        {
        }

        public MenuItemType Id { get; set; }

        public string Title { get; set; }


        /// <summary>
        /// Starts empty, so children can be added without a null check.
        /// </summary>
        public List<HomeMenuItem> listSubItems = new List<HomeMenuItem>();
    }
}
