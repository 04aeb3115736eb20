// Stands in for the portal that hosts the module.
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.SearchService.Business;
using GALREVAN.SLibrary.Business.Model;
using GALREVAN.SLibrary.Business.SearchServices;
using Weikio.PluginFramework.Abstractions;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorPages();
builder.Services.AddSingleton<IPluginCatalog, PluginCatalog>();
builder.Services.AddSingleton<IPortalSettingService, PortalSettingService>();
builder.Services.AddSingleton(new TenantSettings { ApplicationId = "example" });
var searchService = new LibraryRecordSearchService(builder.Configuration.GetSection("Documents").Get<List<LibraryFilenetRecordSearchDocument>>());
// One instance is registered under both interfaces, so both resolve to the same object and to the
// same document list read from the Documents section.
builder.Services.AddSingleton<ILibraryRecordSearchService>(searchService);
builder.Services.AddSingleton<ISearchService>(searchService);

var app = builder.Build();
app.UseStaticFiles();
app.MapRazorPages();
app.Run();
