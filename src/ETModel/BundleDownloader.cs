/*
 * Entity with a bundle queue and two sets; all start null until assigned.
 */
using System.Collections.Generic;

namespace ETModel
{
    public class BundleDownloader : Entity
    {
        public Queue<string> bundles;

        public HashSet<string> downloadedBundles;

        public HashSet<string> downloadedErrors;
    }
}
