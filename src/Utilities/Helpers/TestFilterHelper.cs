/*
 * Splits items into those matching no filter entry and, for the rest, gathers the filter entries
 * they match, so PassThrough holds filter values, not items.
 */
using Torritix.GalveVex.Sdk.Logger;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    internal class TestFilterHelper<SubTestInfoType, DiagType>
    {
        public List<DiagType> PassThrough { get; } = new List<DiagType>();
        public List<SubTestInfoType> Excluded { get; private set; } = new List<SubTestInfoType>();

        public delegate bool InfoComparator(SubTestInfoType data, DiagType filter);

        public TestFilterHelper(List<SubTestInfoType>? data, List<DiagType> filter, InfoComparator IsEqual)
        {
            if (data?.Count == 0 && filter.Count == 0)
            {
                //Nothing is true
                Excluded = data;
                return;
            }

            // An empty item list passes the whole filter through; a null list skips both shortcuts
            // and leaves both results empty.
            if (data?.Count == 0)
            {
                //Everything is true
                PassThrough = filter;
                return;
            }

            data?.ForEach(dataItem =>
            {
                var matches = filter.Where(s => IsEqual(dataItem, s)).ToList();
            
                //check predicate
                if (matches.Count > 0)
                {
                    // A filter entry matched by several items is added once per item.
                    PassThrough.AddRange(matches);
                    return;
                }

                Excluded.Add(dataItem);
            });
        }
    }
}
