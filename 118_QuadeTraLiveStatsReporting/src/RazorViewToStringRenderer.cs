/*
 * Renders a Razor view into a string without a real HTTP request. It builds a throwaway
 * ActionContext around a DefaultHttpContext whose RequestServices is the injected provider. It
 * then locates the view, first by path and then by name, and renders it into a StringWriter with
 * typed ViewData holding the model.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Routing;

namespace QuadeTra.LiveStats.Reporting;

public class RazorViewToStringRenderer
{
    private readonly IRazorViewEngine _viewEngine;
    private readonly ITempDataProvider _tempDataProvider;
    private readonly IServiceProvider _serviceProvider;

    public RazorViewToStringRenderer(
        IRazorViewEngine viewEngine,
        ITempDataProvider tempDataProvider,
        IServiceProvider serviceProvider)
    {
        _viewEngine = viewEngine;
        _tempDataProvider = tempDataProvider;
        _serviceProvider = serviceProvider;
    }

    public async Task<string> RenderViewToStringAsync<TModel>(string viewName, TModel model)
    {
        // The context has empty route data and an empty action descriptor, so the name-based
        // search has no controller or area to narrow it.
        var actionContext = GetActionContext();

        var view = FindView(actionContext, viewName);

        // Captures everything the view writes; its text is the method's result.
        await using var output = new StringWriter();
        // Metadata comes from EmptyModelMetadataProvider and model state starts empty, so the view
        // receives the model but no validation state.
        var viewContext = new ViewContext(
            actionContext,
            view,
            new ViewDataDictionary<TModel>(
                metadataProvider: new EmptyModelMetadataProvider(),
                modelState: new ModelStateDictionary())
            {
                Model = model
            },
            new TempDataDictionary(
                actionContext.HttpContext,
                _tempDataProvider),
            output,
            new HtmlHelperOptions());

        // Rendering must finish before the writer is read, or the returned string would be
        // partial.
        await view.RenderAsync(viewContext);

        return output.ToString();
    }

    private IView FindView(ActionContext actionContext, string viewName)
    {
        // Direct lookup handles names given as view paths. When it fails, FindView searches the
        // engine's view locations by name.
        var getViewResult = _viewEngine.GetView(executingFilePath: null, viewPath: viewName, isMainPage: true);
        if (getViewResult.Success)
        {
            return getViewResult.View;
        }

        var findViewResult = _viewEngine.FindView(actionContext, viewName, isMainPage: true);
        if (findViewResult.Success)
        {
            return findViewResult.View;
        }

        // The exception message lists the locations from both attempts, one per line after the
        // heading.
        var searchedLocations = getViewResult.SearchedLocations.Concat(findViewResult.SearchedLocations);
        var errorMessage = string.Join(
            Environment.NewLine,
            new[] { $"Unable to find view '{viewName}'. The following locations were searched:" }.Concat(searchedLocations));

        throw new InvalidOperationException(errorMessage);
    }

    private ActionContext GetActionContext()
    {
        // RequestServices lets the view and any services it injects resolve from the renderer's
        // container.
        var httpContext = new DefaultHttpContext { RequestServices = _serviceProvider };

        return new ActionContext(httpContext, new RouteData(), new ActionDescriptor());
    }
}
