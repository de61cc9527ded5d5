/*
 * Holds page context shared between screens: three title levels, an untyped data object, a PDF
 * resource, and a breadcrumb list that callers add to, trim, read, reset and count.
 */
using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.Services
{
    public interface IContextService
    {
        string TitleFirstLevel { get; }

        string TitleSecondLevel { get; }

        string TitleFourthLevel { get; }

        object Data { get; set; }

        Ressource PDFRessource { get; set; }

        /// <summary>
        /// Has a setter, so callers can replace the whole breadcrumb list as well as change it
        /// through the methods below.
        /// </summary>
        List<string> BreadCrumbs { get; set; }

        void resetContextService();

        string showFullBreadCrumbs();

        string showBreadCrumbsFromFourthLevel();

        void removeLastBreadCrumbs();

        int getBreadCrumbsSize();

        string GetLastItem();

        void AddLevelBreadCrumbs(string value);

        void ReinitBreadCrumbs();

        string GetPageTitle();
    }
}
