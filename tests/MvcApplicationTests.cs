/*
 * Checks the routes and session setup of MvcApplication by calling its protected startup handlers
 * through reflection rather than through a running host. The routing tests start the application
 * once, then resolve each URL against the shared static route table through a small fake context
 * that supplies only the request path. The session test builds an in-process session state by
 * hand, attaches it to a fresh application and checks that Session_Start stores a UserContext
 * under the UserContext key.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.Routing;
using System.Web.SessionState;
using Vortal.CommonLibrary.MvcLib.STS;
using Xunit;

namespace AlneDex.Web.BLTemplate.Tests
{
    public class MvcApplicationTests
    {
        /// <summary>
        /// Reaches the protected handlers, HttpApplication.SetSession and the non-public
        /// HttpSessionState constructor.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The application is started once, as the host does: its route names may be added once.
        /// </summary>
        private static readonly RouteCollection Routes = Start();

        private static RouteCollection Start()
        {
            // Application_Start adds to the process-wide RouteTable.Routes, so that collection is
            // what the tests read.
            typeof(MvcApplication).GetMethod("Application_Start", Hidden).Invoke(new MvcApplication(), null);
            return RouteTable.Routes;
        }

        private static RouteData Route(string url)
        {
            // Returns the first route that matches, in registration order, or null, which would
            // make the asserts fail with an exception.
            return Routes.GetRouteData(new Context(url));
        }

        [Fact]
        public void ApplicationStartSendsTheSiteRootToTheDefaultPage()
        {
            var route = Route("~/");
            Assert.Equal("Common", route.DataTokens["area"]);
            Assert.Equal("WorkArea", route.Values["controller"]);
            Assert.Equal("Index", route.Values["action"]);
            Assert.Equal(new[] { "AlneDex.Mvc.Marketplace.Common.Controllers" }, route.DataTokens["Namespaces"]);
        }

        [Theory]
        [InlineData("~/Tendering/ContractNoticeManagement/Edit/5", "Tendering", "ContractNoticeManagement", "AlneDex.BLTemplate.Mvc.Tendering.Controllers")]
        [InlineData("~/Tendering/Notices", "Tendering", "Notices", null)]
        [InlineData("~/Directory/Home", "Directory", "Home", "AlneDex.Mvc.Community.Directory.Controllers")]
        public void AreaUrlsGoToTheFirstEntryThatFits(string url, string area, string controller, string controllerNamespace)
        {
            var route = Route(url);
            Assert.Equal(area, route.DataTokens["area"]);
            Assert.Equal(controller, route.Values["controller"]);
            // The Namespaces token is a string array only when a namespace was given; otherwise
            // this yields null, as the second row expects.
            Assert.Equal(controllerNamespace, (route.DataTokens["Namespaces"] as string[])?[0]);
        }

        [Fact]
        public void UploadFilesAreServedDirectly()
        {
            Assert.IsType<StopRoutingHandler>(Route("~/Areas/Documents/Views/DocumentUpload/UploadApplet.jnlp").RouteHandler);
        }

        [Fact]
        public void NewSessionKeepsItsUserContext()
        {
            var application = new MvcApplication();
            var container = new HttpSessionStateContainer("id", new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            var session = (HttpSessionState)Activator.CreateInstance(typeof(HttpSessionState), Hidden, null, new object[] { container }, null);
            // Attaches the session so that the application's Session property returns it while
            // Session_Start runs.
            typeof(HttpApplication).GetMethod("SetSession", Hidden).Invoke(application, new object[] { session });
            typeof(MvcApplication).GetMethod("Session_Start", Hidden).Invoke(application, null);
            Assert.IsType<UserContext>(session["UserContext"]);
        }

        private class Context : HttpContextBase
        {
            private readonly HttpRequestBase request;

            public Context(string url)
            {
                request = new Request(url);
            }

            public override HttpRequestBase Request => request;
        }

        private class Request : HttpRequestBase
        {
            private readonly string url;

            public Request(string url)
            {
                this.url = url;
            }

            /// <summary>
            /// Routing matches on this path after its leading '~/', followed by PathInfo, so
            /// '~/Tendering/Notices' is matched as 'Tendering/Notices'.
            /// </summary>
            public override string AppRelativeCurrentExecutionFilePath => url;

            public override string PathInfo => "";
        }
    }
}
