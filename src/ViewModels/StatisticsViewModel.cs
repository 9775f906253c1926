namespace CookieSpy.Client.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Foundation;

    /// <summary>
    /// Counts, over the given cookies, how many carry each name; the most frequent name first,
    /// names of equal count in order.
    /// </summary>
    public class StatisticsViewModel : ObservableObject {
        public StatisticsViewModel(IEnumerable<CookieViewModel> cookies) {
            if(cookies == null) throw new ArgumentNullException("cookies");

            this.Items = cookies
                .Where(x => x != null)
                .GroupBy(x => x.Name ?? string.Empty)
                .Select(x => new CookieNameCount { Name = x.Key, Count = x.Count() })
                .OrderByDescending(x => x.Count)
                .ThenBy(x => x.Name, StringComparer.CurrentCulture)
                .ToList();
        }

        public IList<CookieNameCount> Items { get; private set; }
    }

    public class CookieNameCount {
        public string Name { get; set; }

        public int Count { get; set; }
    }
}
