using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Vortal.CommonLibrary.MvcLib.STS;

namespace Vortal.CommonLibrary.MvcBase
{
    /// <summary>
    /// The application class of the web applications: it registers their routes when the
    /// application starts and hands each new session its user context.
    /// </summary>
    public abstract class AlneDexApplicationBase : HttpApplication
    {
        protected abstract bool IsMarketplaceApplication { get; }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
        }

        protected void Session_Start()
        {
            OnApplicationSessionStart(new UserContext());
        }

        protected virtual void RegisterRoutes(RouteCollection routes)
        {
        }

        /// <summary>
        /// Maps the site root alone to the given action.
        /// </summary>
        protected void RegisterDefaultPage(RouteCollection routes, string p_area, string p_controller, string p_action, string p_namespace)
        {
            MapAreaRoute(routes, p_area, "", new { controller = p_controller, action = p_action }, p_namespace);
        }

        /// <summary>
        /// Maps the area's URLs, or with a controller given, the URLs of that controller alone.
        /// </summary>
        protected void RegisterArea(RouteCollection routes, string p_area, string p_controller, string p_namespace)
        {
            MapAreaRoute(routes, p_area, p_area + "/" + (p_controller ?? "{controller}") + "/{action}/{objectid}",
                new { controller = p_controller ?? "Home", action = "Default", objectid = UrlParameter.Optional }, p_namespace);
        }

        /// <summary>
        /// Names the route by its area and the first free number, and stores the area in it.
        /// </summary>
        private static void MapAreaRoute(RouteCollection routes, string p_area, string url, object defaults, string p_namespace)
        {
            var number = 1;
            while (routes[p_area + number] != null)
            {
                number++;
            }
            var areaRoute = routes.MapRoute(p_area + number, url, defaults, p_namespace == null ? null : new[] { p_namespace });
            areaRoute.DataTokens["area"] = p_area;
        }

        /// <summary>
        /// Keeps the user context for the session.
        /// </summary>
        protected virtual void OnApplicationSessionStart(UserContext p_userContext)
        {
            Session["UserContext"] = p_userContext;
        }
    }
}
