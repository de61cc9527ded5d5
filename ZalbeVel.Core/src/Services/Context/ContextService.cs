/*
 * Holds navigation state shared across pages: a list of breadcrumb labels, plus an untyped data
 * object and a PDF resource. Callers push labels with AddLevelBreadCrumbs as the user goes deeper,
 * pop them with removeLastBreadCrumbs and clear them with ReinitBreadCrumbs. GetPageTitle picks a
 * heading from the first label and the list's depth. The show methods join labels for display.
 * Most readers index the list directly, so enough levels must exist before they are called.
 */
using System;
using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.Services.Context
{
    public class ContextService : BaseService, IContextService
    {
        /// <summary>
        /// The ?. covers only a null list; an empty list still throws on index 0, and likewise for
        /// the shorter lists the next two properties meet.
        /// </summary>
        public string TitleFirstLevel { get {
                return BreadCrumbs?[0]; } }
        public string TitleSecondLevel { get { return BreadCrumbs?[1]; } }
        public string TitleFourthLevel { get { return BreadCrumbs?[3]; } }
        public object Data { get; set; }
        public Ressource PDFRessource { get; set; }
        public List<string> BreadCrumbs { get; set; }

        public ContextService() : base()
        {
            BreadCrumbs = new List<string>();
        }

        /// <summary>
        /// gets the strings contained in BreadCrumbs, separated by a space
        /// </summary>
        /// <returns></returns>
        public string showFullBreadCrumbs()
        {
            // A space goes before each item only once txt is non-empty: ["A","B"] gives "A B",
            // while ["", "a"] gives "a".
            string txt = "";
            foreach (string item in BreadCrumbs)
            {
                if (!"".Equals(txt))
                {
                    txt += " ";
                }
                txt += item;
            }
            return txt;
        }

        public string showBreadCrumbsFromFourthLevel()
        {
            string txt = "";
            // Joins labels from index 3 on: [a,b,c,d,e] gives "d e", and fewer than four labels
            // give an empty string.
            for (int i = 0; i < BreadCrumbs.Count; i++)
            {
                if (i == 3)
                {
                    txt = BreadCrumbs[i];
                }
                if (i > 3)
                {
                    txt = txt + " " + BreadCrumbs[i];
                }
            }
            // Only these two exact joined strings are rewritten, to put an ampersand before TDR.
            if (txt == "Angine aiguë Mac Isaac ≥ 2 TDR positif")
            {
                txt = "Angine aiguë Mac Isaac ≥ 2 & TDR positif";
            }

            if (txt == "Angine aiguë Mac Isaac ≥ 2 TDR négatif")
            {
                txt = "Angine aiguë Mac Isaac ≥ 2 & TDR négatif";
            }

            return txt;
        }

        /// <summary>
        /// removes all the BreadCrumbs
        /// </summary>
        public void resetContextService()
        {
            // Same as ReinitBreadCrumbs; Data and PDFRessource are left as they are.
            ReinitBreadCrumbs();
        }

        /// <summary>
        /// remove the last item contained in BreadCrumbs
        /// </summary>
        public void removeLastBreadCrumbs()
        {
            // A null or empty list is left unchanged.
            if (BreadCrumbs != null && BreadCrumbs.Count > 0)
            {
                Trace("Last BreadCrumbs to remove : " + BreadCrumbs[getBreadCrumbsSize() - 1]);
                BreadCrumbs?.RemoveAt(getBreadCrumbsSize() - 1);
            }
        }

        /// <summary>
        /// return int used to get size of the list BreadCrumbs
        /// </summary>
        /// <returns></returns>
        public int getBreadCrumbsSize()
        {
            if (BreadCrumbs == null)
            {
                return 0;
            }
            else
            {
                return BreadCrumbs.Count;
            }
        }

        /// <summary>
        /// get the value of the last item of BreadCrumbs
        /// </summary>
        /// <returns></returns>
        public string GetLastItem()
        {
            // Throws on an empty list, since the index becomes -1.
            return BreadCrumbs[getBreadCrumbsSize() - 1];
        }

        /// <summary>
        /// add an element at the end of the BreadCrumbs list, if the list exists
        /// </summary>
        /// <param name="value"></param>
        public void AddLevelBreadCrumbs(string value)
        {
            if (BreadCrumbs != null)
            {
                // Three duration answers, compared case-insensitively through ToLower, are stored
                // as the matching Lombalgie label instead of the answer itself. A null value
                // throws here.
                if (value.ToLower() == "moins d'un mois")
                {
                    BreadCrumbs?.Add("Lombalgie Aigüe");
                }
                else if (value.ToLower() == "entre un et trois mois")
                {
                    BreadCrumbs?.Add("Lombalgie subaigüe");
                }
                else if (value.ToLower() == "depuis plus de trois mois")
                {
                    BreadCrumbs?.Add("Lombalgie chronique");
                }
                else
                {
                    BreadCrumbs?.Add(value);
                }
            }
        }

        /// <summary>
        /// gets the title of the page depending on the BreadCrumbs
        /// </summary>
        /// <returns></returns>
        public string GetPageTitle()
        {
            var ret = string.Empty;

            // TitleFirstLevel throws on an empty list, so at least one label must exist before
            // this is called.
            if (TitleFirstLevel.ToLower() == "médicaments")
            {
                if (BreadCrumbs.Count > 1)
                {
                    // In this subsection the title follows depth: two labels give the second
                    // label, three or more give the third.
                    if (TitleSecondLevel.ToLower() == "infections respiratoires hautes")
                    {
                        if (getBreadCrumbsSize() == 1)
                        {
                            ret = TitleFirstLevel;
                        }
                        else if (getBreadCrumbsSize() == 2)
                        {
                            ret = TitleSecondLevel;
                        }
                        else if (getBreadCrumbsSize() >= 3)
                        {
                            ret = BreadCrumbs[2];
                        }
                    }
                    else
                    {
                        ret = GetLastItem();
                    }
                }
                else
                {
                    ret = GetLastItem();
                }
            }
            else if (TitleFirstLevel.ToLower() == "compléments nutritionnels oraux")
            {
                // Only depth counts here: 2 or 3 labels give the second label, and 4 and 5 give
                // fixed headings. At 6, any "Oui" label selects severe over moderate, and any
                // other depth gives the last label.
                if (getBreadCrumbsSize() == 2 || getBreadCrumbsSize() == 3)
                {
                    ret = TitleSecondLevel;
                }
                else if (getBreadCrumbsSize() == 4)
                {
                    ret = "Diagnostic de dénutrition sévère";
                }
                else if (getBreadCrumbsSize() == 5)
                {
                    ret = "Evaluation des apports alimentaires";
                }
                else if (getBreadCrumbsSize() == 6)
                {
                    if (BreadCrumbs.Contains("Oui"))
                    {
                        ret = "Dénutrition sévère";
                    }
                    else
                    {
                        ret = "Dénutrition modérée";
                    }
                }
                else
                {
                    ret = GetLastItem();
                }
            }
            else if (TitleFirstLevel.ToLower() == "assistants médicaux")
            {
                // This branch returns at once instead of setting ret. A last label containing
                // "temps", in any case, maps to the aid amounts heading.
                if (getBreadCrumbsSize() == 2)
                {
                    return "Assistants médicaux";
                }
                else if (GetLastItem() == "Montants des aides" || GetLastItem().ToLower().Contains("temps"))
                {
                    return "Montants des aides";
                }
                else if (BreadCrumbs.Contains("Objectifs"))
                {
                    return "Aides et objectifs";
                }
                else
                {
                    return "Éligibilité";
                }
            }
            else if (TitleFirstLevel.ToLower() == "lombalgie commune")
            {
                // Past three levels the fourth label is the title, otherwise the first.
                if (BreadCrumbs.Count > 3)
                {
                    ret = BreadCrumbs[3];
                }
                else
                {
                    ret = TitleFirstLevel;
                }
            }
            else if (TitleFirstLevel.ToLower() == "cotation")
            {
                // More than three levels, or a last label of "Consultation simple", gives the
                // cotation helper heading.
                if (BreadCrumbs.Count > 3 || GetLastItem().Equals("Consultation simple"))
                {
                    ret = "Aide à la cotation";
                }
                else
                {
                    ret = TitleFirstLevel;
                }
            }
            else if (getBreadCrumbsSize() == 1)
            {
                ret = TitleFirstLevel;
            }
            else if (getBreadCrumbsSize() >= 2)
            {
                ret = TitleSecondLevel;

            }

            return ret;
        }

        public void ReinitBreadCrumbs()
        {
            if (BreadCrumbs != null)
            {
                BreadCrumbs?.Clear();
            }
        }
    }
}
