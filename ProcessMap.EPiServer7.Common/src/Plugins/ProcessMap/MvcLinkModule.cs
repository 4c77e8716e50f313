/*
 * Redirects requests for .aspx pages that carry a plain integer id query parameter to the address
 * the MVC UrlHelper builds for that URL. Init hooks ContextOnBeginRequest to BeginRequest, and
 * each request then passes through ValidUrl, which also asks IsOpenedInEditMode about the
 * referrer. Only a request that passes every check is logged and redirected.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using EPiServer.Web.Mvc.Html;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProcessMap.EPiServer7.Common.Plugins.ProcessMap
{
    public class MvcLinkModule : IHttpModule
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(MvcLinkModule));

        private void ContextOnBeginRequest(object sender, EventArgs eventArgs)
        {
            HttpApplication app = sender as HttpApplication;
            if (app == null)
            {
                return;
            }

            HttpContext context = app.Context;

            if (ValidUrl(context.Request))
            {
                UrlHelper urlHelper = new UrlHelper(context.Request.RequestContext);

                // PageUrl receives the full absolute URL, query included, and its HTML string
                // becomes the redirect target.
                string contextUrl = urlHelper.PageUrl(context.Request.Url.AbsoluteUri).ToHtmlString();

                Log.Info("ProcessMap link '" + context.Request.Url + "' rewritten to '" + contextUrl + "'");

                // Response.Redirect without an endResponse argument ends the current response
                // here.
                context.Response.Redirect(contextUrl);
            }
        }

        /// <summary>
        /// Checks run cheapest first: extension, then referrer, then the id parameter. For example,
        /// /Default.ASPX?id=42 passes, while id=42abc or a missing id is rejected; TryParse also
        /// accepts signed values such as -3.
        /// </summary>
        private bool ValidUrl(HttpRequest request)
        {
            //We only want aspx (pages).
            if (!request.Url.AbsolutePath.ToLower().EndsWith(".aspx"))
            {
                return false;
            }

            //We don't want to catch requests made in edit-mode
            if (IsOpenedInEditMode())
            {
                Log.Debug("ProcessMap link '" + request.Url + "' was requested from edit-mode. Aborting...");
                return false;
            }
            //We want a valid ID
            string parameterId = request.QueryString["id"];
            if (string.IsNullOrEmpty(parameterId))
            {
                Log.Debug("ProcessMap link '" + request.Url + "' does not have a queryparam, named ID. Aborting...");
                return false;
            }

            int id;
            if (!int.TryParse(parameterId, out id))
            {
                Log.Debug("ProcessMap link-query-parameters '" + request.Url.Query + "' does not contain a plain id. Aborting...");
                return false;
            }

            return true;
        }

        private bool IsOpenedInEditMode()
        {
            bool isOpenedInEditMode = false;
            if (HttpContext.Current.Request.UrlReferrer != null)
            {
                // Any referrer whose local path contains /admin/ or /edit/, in any case, counts as
                // edit mode; a request without a referrer never does.
                isOpenedInEditMode = Regex.IsMatch(HttpContext.Current.Request.UrlReferrer.LocalPath, "/admin/|/edit/", RegexOptions.IgnoreCase);
            }

            return isOpenedInEditMode;
        }

        public void Init(HttpApplication context)
        {
            context.BeginRequest += ContextOnBeginRequest;
        }

        public void Dispose()
        {
        }
    }
}
