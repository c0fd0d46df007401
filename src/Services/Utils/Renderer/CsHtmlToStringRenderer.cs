/*
 * Renders a Razor view with a model into a string, outside the normal MVC result pipeline. The
 * constructor reads the current HttpContext once from the accessor, so an instance created outside
 * a request holds a null context. RenderViewToStringAsync wraps that context in a bare
 * ActionContext and resolves the view through FindView. It then puts the model into fresh view
 * data and temp data and renders into a StringWriter, whose buffer becomes the result.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Mythic.Repo.Api.Common.Services.Utils.Renderer
{
    public class CsHtmlToStringRenderer
    {
        #region Private Properties

        private readonly ILogger _logger;
        private readonly IRazorViewEngine _viewEngine;
        private readonly ITempDataProvider _tempDataProvider;
        private readonly IServiceProvider _serviceProvider;
        private readonly HttpContext _httpContext;

        #endregion

        #region Constructors

        public CsHtmlToStringRenderer(IRazorViewEngine viewEngine, ITempDataProvider tempDataProvider,
            IServiceProvider serviceProvider, ILoggerFactory loggerFactory, IHttpContextAccessor httpContextAccessor)
        {
            _viewEngine = viewEngine;
            _tempDataProvider = tempDataProvider;
            _serviceProvider = serviceProvider;
            _logger = loggerFactory.CreateLogger<CsHtmlToStringRenderer>();
            _httpContext = httpContextAccessor.HttpContext;
        }

        #endregion

        #region Public Methods
        public async Task<string> RenderViewToStringAsync<TModel>(string viewName, TModel model)
        {
            // Empty route data and an empty action descriptor are enough for locating views by
            // path or by name.
            var actionContext = new ActionContext(_httpContext, new RouteData(), new ActionDescriptor());

            using (var output = new StringWriter())
            {
                var view = FindView(actionContext, viewName);

                var viewDictionary = new ViewDataDictionary(new EmptyModelMetadataProvider(), new ModelStateDictionary())
                {
                    Model = model
                };

                var viewContext = new ViewContext(
                    actionContext,
                    view,
                    viewDictionary,
                    new TempDataDictionary(actionContext.HttpContext, _tempDataProvider),
                    output,
                    new HtmlHelperOptions()
                );

                // Replaces the empty route data with the request's actual route data before
                // rendering, so the view sees the real route values.
                viewContext.RouteData = _httpContext.GetRouteData();

                await view.RenderAsync(viewContext);

                // Once RenderAsync completes, the writer's buffer holds the full rendered output.
                return output.GetStringBuilder().ToString();
            }
        }
        #endregion

        #region Private Methods

        private IView FindView(ActionContext actionContext, string viewName)
        {
            // First treats viewName as an explicit view path, with no executing file to resolve it
            // against.
            var getViewResult = _viewEngine.GetView(executingFilePath: null, viewPath: viewName, isMainPage: true);
            if (getViewResult.Success)
            {
                return getViewResult.View;
            }

            // If that fails, falls back to a name-based search in the view engine's configured
            // locations.
            var findViewResult = _viewEngine.FindView(actionContext, viewName, isMainPage: true);
            if (findViewResult.Success)
            {
                return findViewResult.View;
            }

            // If both lookups fail, the exception message lists every location searched by either
            // lookup, one per line.
            var searchedLocations = getViewResult.SearchedLocations.Concat(findViewResult.SearchedLocations);
            var errorMessage = string.Join(
                Environment.NewLine,
                new[] { $"Unable to find view '{viewName}'. The following locations were searched:" }.Concat(searchedLocations));

            throw new InvalidOperationException(errorMessage);
        }

        /// <summary>
        /// Builds the same bare context that RenderViewToStringAsync creates inline.
        /// </summary>
        private ActionContext GetActionContext()
        {
            return new ActionContext(_httpContext, new RouteData(), new ActionDescriptor());
        }
        #endregion
    }
}
