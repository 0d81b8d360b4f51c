/*
 * Lazily creates one ApiImplementation and hands it out as IApiRequests; BusinessFacade.Initialize
 * takes its network layer from here, so all logic objects share it.
 */
using WelveRel.Network;

namespace WelveRel.Network {
    public class NetworkFacade {
        private static IApiRequests _instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IApiRequests Instance {
            get {
                if (_instance == null)
                {
                    _instance = new ApiImplementation();
                }

                return _instance;
            }
        }
    }
}
