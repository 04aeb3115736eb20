// Stand-ins for the portal framework, plug-in catalog and record search service: what the module calls.
using System.Text.Json;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities.Conditions;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.SearchService.Business;
using GALREVAN.SLibrary.Business.Model;
using Microsoft.AspNetCore.Mvc;
using Weikio.PluginFramework.Abstractions;

namespace Weikio.PluginFramework.Abstractions
{
    /// <summary>
    /// This stub is empty, unlike Weikio's IPluginCatalog, which declares members for initializing
    /// a catalog and getting its plugins.
    /// </summary>
    public interface IPluginCatalog { }
    public class PluginCatalog : IPluginCatalog { }
}

namespace GALREVAN.PortalModules.Base.Business
{
    public interface IPortalSettingService { }
    public class PortalSettingService : IPortalSettingService { }
}

namespace GALREVAN.SearchService.Business
{
    public interface ISearchService { }
}

namespace GALREVAN.Framework.Common
{
    public class TenantSettings
    {
        public string ApplicationId { get; set; }
    }

    public static class AutoMapperUtils
    {
        public static TDestination AutoMap<TSource, TDestination>(TSource source) =>
            JsonSerializer.Deserialize<TDestination>(JsonSerializer.Serialize(source));
    }
}

namespace GALREVAN.Framework.MvcModules
{
    public class ModuleViewModel
    {
        public Dictionary<string, string> ModuleConfig { get; set; }
    }

    public abstract class BaseModuleComponent : ViewComponent
    {
        private readonly TenantSettings _tenantSettings;

        protected BaseModuleComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService, TenantSettings tenantSettings)
        {
            _tenantSettings = tenantSettings;
        }

        public abstract Task<IViewComponentResult> InvokeAsync(string moduleViewModel);

        protected Task<ModuleViewModel> Process(string moduleViewModel) =>
            Task.FromResult(JsonSerializer.Deserialize<ModuleViewModel>(moduleViewModel));

        protected string GetMetaFieldValue(Dictionary<string, string> moduleConfig, string name, string defaultValue) =>
            moduleConfig?.GetValueOrDefault(name) ?? defaultValue;

        protected string GetApplicationId() => _tenantSettings.ApplicationId;

        protected string GetViewPath(ModuleViewModel viewModel, string moduleName, string viewName) =>
            $"~/Views/{moduleName}/{viewName}";
    }
}

namespace GALREVAN.Framework.Entities.Conditions
{
    public class SearchResult<T>
    {
        public List<T> Content { get; set; }
    }
}

namespace GALREVAN.FileManagementService.Models
{
    public class FileSearchQueryModel
    {
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public string Type { get; set; }
        public Dictionary<string, string> Property { get; set; }
        public string ApplicationId { get; set; }
        public string Sort { get; set; }
    }
}

namespace GALREVAN.SLibrary.Business.Model
{
    public class LibraryFilenetRecordSearchDocument
    {
        public string Id { get; set; }
        public string ImageUrl { get; set; }
        public List<string> AllCategories { get; set; }
        public DateTime CreateOndate { get; set; }
        public string RecordUrl { get; set; }
    }
}

namespace GALREVAN.SLibrary.Business.SearchServices
{
    public interface ILibraryRecordSearchService
    {
        Task<SearchResult<LibraryFilenetRecordSearchDocument>> FilterAsync(string applicationId, FileSearchQueryModel query);
    }

    public class LibraryRecordSearchService(List<LibraryFilenetRecordSearchDocument> documents) : ILibraryRecordSearchService, ISearchService
    {
        public Task<SearchResult<LibraryFilenetRecordSearchDocument>> FilterAsync(string applicationId, FileSearchQueryModel query)
        {
            IEnumerable<LibraryFilenetRecordSearchDocument> found = documents;
            if (query.Property.TryGetValue("AllCategories", out string codes))
            {
                found = found.Where(doc => doc.AllCategories.Intersect(codes.Split(',')).Any());
            }
            found = query.Sort.StartsWith('-') ? found.OrderByDescending(doc => doc.CreateOndate) : found.OrderBy(doc => doc.CreateOndate);
            var content = found.Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize).ToList();
            return Task.FromResult(new SearchResult<LibraryFilenetRecordSearchDocument> { Content = content });
        }
    }
}

namespace GALREVAN.OPACMVC
{
    public static class OPACExtensions
    {
        public static string BuildRecordUrl(LibraryFilenetRecordSearchDocument document, string type) => $"/{type}/{document.Id}";
    }
}
