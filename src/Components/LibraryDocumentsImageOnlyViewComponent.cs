/*
 * Renders a small list of library records drawn from the collections named in the module's
 * settings. InvokeAsync reads the "CollectionCodes" meta field, turns it into a category filter
 * through BuildFieldFilters and asks the record search service for the first page of six
 * "filenet-record" results sorted by CreateOndate. Each returned record gets its RecordUrl set
 * before the module model is mapped into TopDocumentsImageOnlyViewModel and passed to the module's
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities.Conditions;
using GALREVAN.Framework.MvcModules;
using GALREVAN.FileManagementService.Models;
using Microsoft.AspNetCore.Mvc;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.SLibrary.Business.SearchServices;
using GALREVAN.SLibrary.Business.Model;
using GALREVAN.OPACModules.LibraryDocumentsImageOnly.Models;
using GALREVAN.OPACMVC;
using GALREVAN.SearchService.Business;
using GALREVAN.PortalModules.Base.Business;

namespace GALREVAN.OPACModules.LibraryDocumentsImageOnly.Components
{
    public class LibraryDocumentsImageOnlyViewComponent : BaseModuleComponent
    {
        private readonly ILibraryRecordSearchService _filenetRecordBaseModelService;

        public LibraryDocumentsImageOnlyViewComponent(
            IServiceProvider serviceProvider,
            ILibraryRecordSearchService filenetRecordBaseModelService,
            IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,
            TenantSettings tenantSetting,
            ISearchService searchService) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _filenetRecordBaseModelService = filenetRecordBaseModelService;
        }

        public async override Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = await Process(moduleViewModel);
            string collectionCodesStr = GetMetaFieldValue(viewModel.ModuleConfig, "CollectionCodes", "");
            // Codes may be separated by commas or semicolons, and empty pieces are dropped, so
            // "a;;b," yields ["a", "b"] and an unset field yields an empty array.
            string[] collectionCodes = collectionCodesStr.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);

            var currentAppId = GetApplicationId();
            var searchResult = await this._filenetRecordBaseModelService.FilterAsync(currentAppId, new FileSearchQueryModel
            {
                CurrentPage = 1,
                PageSize = 6,
                Type = "filenet-record",
                Property = BuildFieldFilters(collectionCodes),
                ApplicationId = currentAppId,
                Sort = "+CreateOndate"
            });
            // Record URLs are built before the list is copied into the view model, so the view
            // receives documents with their links already set.
            if (searchResult.Content != null && searchResult.Content.Any())
            {
                foreach (var doc in searchResult.Content)
                {
                    doc.RecordUrl = OPACExtensions.BuildRecordUrl(doc, "filenet-record");
                }
            }

            var newViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, TopDocumentsImageOnlyViewModel>(viewModel);
            // A null result or null content falls back to an empty list, so the view always gets a
            // non-null collection.
            newViewModel.FilenetRecordBaseViewModels = (List<LibraryFilenetRecordSearchDocument>)(searchResult?.Content ?? new List<LibraryFilenetRecordSearchDocument>());
            string fullFilePath = this.GetViewPath(viewModel, "LibraryDocumentsImageOnly", "LibraryDocumentsImageOnly.cshtml");

            return View(fullFilePath, newViewModel);
        }

        /// <summary>
        /// Collapses all collection codes into a single "AllCategories" entry holding a
        /// comma-joined, trimmed, lower-cased list; with no codes the dictionary stays empty.
        /// </summary>
        private Dictionary<string, string> BuildFieldFilters(IEnumerable<string> collectionCodes)
        {
            var filterFields = new Dictionary<string, string>();
            foreach(string collCode in collectionCodes)
            {
                // On the first pass the lookup returns null, which string.Join treats as empty,
                // giving a leading comma that TrimStart removes: " A", "b" becomes "a", then
                // "a,b".
                filterFields["AllCategories"] = string.Join(",", filterFields.GetValueOrDefault("AllCategories"), collCode.Trim().ToLower()).TrimStart(',');
            }

            return filterFields;
        }
    }
}
