/*
 * View model that adds to the base module model the record list InvokeAsync loads for the view.
 */
using System.Collections.Generic;
using GALREVAN.Framework.MvcModules;
using GALREVAN.SLibrary.Business.Model;

namespace GALREVAN.OPACModules.LibraryDocumentsImageOnly.Models
{
    public class TopDocumentsImageOnlyViewModel: ModuleViewModel
    {
        public List<LibraryFilenetRecordSearchDocument> FilenetRecordBaseViewModels { get; set; }

        public TopDocumentsImageOnlyViewModel() { }
    }
}
