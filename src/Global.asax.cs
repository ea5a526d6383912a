/*
 * Sets up URL routing for the web application on top of a shared application base class.
 * RegisterRoutes first lets the base class add its routes. It then keeps handler and upload-page
 * files out of routing, sets a default page, registers each feature area, and finally maps a
 * Directory route by hand. ASP.NET routing tries routes in the order they were added, so the call
 * order here decides which route wins when several could match a URL. The session-start hook adds
 * nothing to the base behaviour.
 */
using System.Web.Mvc;
using System.Web.Routing;
using Vortal.CommonLibrary.MvcLib.STS;
using Vortal.CommonLibrary.MvcBase;
using System;

namespace AlneDex.Web.BLTemplate
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode,
    // visit http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : AlneDexApplicationBase
    {
        protected override bool IsMarketplaceApplication => true;

        protected override void RegisterRoutes(RouteCollection routes)
        {
            // The base routes are added first, so they are tried ahead of everything registered
            // below.
            base.RegisterRoutes(routes);

            // Requests for .axd handler resources, with any trailing path, bypass MVC routing so
            // that their handlers serve them directly.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // These three exact upload-page files are excluded from routing, so they are served as
            // files rather than being matched as controller URLs.
            routes.IgnoreRoute(@"Areas/Documents/Views/DocumentUpload/UploadApplet.jar");
            routes.IgnoreRoute(@"Areas/Documents/Views/DocumentUpload/pbar-black.css");
            routes.IgnoreRoute(@"Areas/Documents/Views/DocumentUpload/UploadApplet.jnlp");

            // The default page goes to the WorkArea controller's Index action in the Common area,
            // with controller lookup limited to the given namespace.
            RegisterDefaultPage(routes, "Common", "WorkArea", "Index", "AlneDex.Mvc.Marketplace.Common.Controllers");

            RegisterArea(routes, "Administration", null, null);
            RegisterArea(routes, "TenderingSupport", null, null);
            // Tendering is registered twice. The call that names a controller and namespace is
            // added before the generic one, so it is tried first.
            RegisterArea(routes, "Tendering", "ContractNoticeManagement", "AlneDex.BLTemplate.Mvc.Tendering.Controllers");
            RegisterArea(routes, "Tendering", null, null);
            RegisterArea(routes, "Archive", null, null);

            RegisterArea(routes, "Documents", null, null);

            RegisterArea(routes, "Signaturedetail", null, null);
            RegisterArea(routes, "Categories", null, null);
            RegisterArea(routes, "Referencedata", null, null);
            RegisterArea(routes, "Alerts", null, null);
            RegisterArea(routes, "Common", "LocationEditInMarketplace", "AlneDex.Mvc.Marketplace.Common.Controllers");
            RegisterArea(routes, "Common", "LocationSelectViewInMarketplace", "AlneDex.Mvc.Marketplace.Common.Controllers");
            RegisterArea(routes, "Logging", null, "Vortal.CommonLibrary.MvcBase.Logging.Controllers");
            RegisterArea(routes, "ImportExport", null, null);
            RegisterArea(routes, "PlatformAlerts", null, null);
            RegisterArea(routes, "ProcedureProfile", null, null);
            RegisterArea(routes, "Querybuilder", null, "Vortal.CommonLibrary.MvcBase.Querybuilder.Controllers");
            RegisterArea(routes, "Messages", "Marketplace", "Vortal.CommonLibrary.MvcBase.Messages.Controllers");
            RegisterArea(routes, "Workflow", null, null);
            RegisterArea(routes, "DataSheet", null, null);
            RegisterArea(routes, "ProcedureTeams", null, null);

            RegisterArea(routes, "Companies", null, "AlneDex.Mvc.Marketplace.Companies.Controllers");
            RegisterArea(routes, "Users", null, null);
            RegisterArea(routes, "Businesscards", null, "Vortal.CommonLibrary.MvcBase.Businesscards.Controllers");
            RegisterArea(routes, "OpportunityBudget", null, null);

            RegisterArea(routes, "Operations", "PublicOperationEditInMarketplace", "AlneDex.Mvc.Marketplace.Operations.Controllers");
            RegisterArea(routes, "Operations", "LocationSelectViewInMarketplace", "AlneDex.Mvc.Marketplace.Operations.Controllers");
            RegisterArea(routes, "Globalsearch", null, null);
            RegisterArea(routes, "Getstarted", null, null);
            RegisterArea(routes, "AppProfiles", null, null);
            RegisterArea(routes, "Eauctions", null, null);
            RegisterArea(routes, "App", null, null);

            // The two SimpleQuestionnaire controllers live in different namespaces, one Community
            // and one Marketplace, so each registration names its own.
            RegisterArea(routes, "SimpleQuestionnaire", "CompanyEvaluationInstanceView", "AlneDex.Mvc.Community.SimpleQuestionnaire.Controllers");
            RegisterArea(routes, "SimpleQuestionnaire", "CompanyEvaluationInstanceEdit", "AlneDex.Mvc.Marketplace.SimpleQuestionnaire.Controllers");

            // Route names must be unique within the collection, and adding a duplicate name throws.
            var areaRoute = routes.MapRoute(
                "Directory1",
                "Directory/{controller}/{action}/{objectid}",
                new { controller = "Home", action = "Default", objectid = UrlParameter.Optional },
                new[] { "AlneDex.Mvc.Community.Directory.Controllers" });
            // MapRoute does not set an area, so this data token makes MVC look for this route's
            // views under the Directory area. The defaults mean that Directory/Home/Default
            // matches with objectid omitted, and a bare Directory maps to Home/Default.
            areaRoute.DataTokens["area"] = "Directory";

        }

        protected override void OnApplicationSessionStart(UserContext p_userContext)
        {
            base.OnApplicationSessionStart(p_userContext);
        }
    }
}
