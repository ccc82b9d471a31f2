/*
 * Groups two counts, recent Mpm items and one last Mpm for a view.
 */
using System.Collections.Generic;
using Models;

namespace ViewModels
{
    public class HomeIndexViewModel
    {
        public HomeIndexViewModel()
        {
            // Starts the list empty so it is never null unless reassigned.
            this.RecentMpms = new List<Mpm>();
        }
        public int MpmCount { get; set; }

        public int MpmResultCount { get; set; }

        public List<Mpm> RecentMpms { get; set; }

        public Mpm LastMpm { get; set; }
    }
}
