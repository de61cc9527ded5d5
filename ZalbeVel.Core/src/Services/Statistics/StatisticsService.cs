/*
 * Builds analytics event names from the current topic held by the context service and sends them
 * as App Center events. initStat must run after the context service's TitleFirstLevel is set and
 * before any SendStat(Type) call, because it fills the four pattern strings that SendStat(Type)
 * reads. SendStat(Type) picks a pattern by the kind of item opened and appends titles or
 * breadcrumb labels taken from the same context service. Every overload ends in
 * Analytics.TrackEvent with only the event name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using MvvmCross;
using Microsoft.AppCenter.Analytics;

namespace ZalbeVel.Core.Services.Statistics
{
    public class StatisticsService : IStatisticsService
    {
        /// <summary>
        /// Shared source of the topic titles, the opened PDF resource and the breadcrumbs that feed
        /// every event name.
        /// </summary>
        IContextService contextService;
        /// <summary>
        /// These four patterns stay null until initStat runs. initStat never resets them, so a
        /// topic that sets only some of them keeps the others from an earlier call, and an
        /// unmatched topic changes none of them.
        /// </summary>
        public string PatternFirstLevel { get; set; }
        public string PatternSecondLevel { get; set; }
        public string PatternLastLevel { get; set; }
        public string PatternEndProcedure { get; set; }


        public StatisticsService()
        {
            // The context service is resolved once through the MvvmCross container, so it must be
            // registered before this service is constructed.
            contextService = Mvx.IoCProvider.Resolve<IContextService>();
        }

        public void SendStat(string message)
        {
            Analytics.TrackEvent(message);
        }

        /// <summary>
        /// The type is matched by exact equality, so subclasses match no branch, and any unlisted
        /// type sends no event.
        /// </summary>
        public void SendStat(Type type)
        {
            try
            {
                if (type == typeof(Category))
                {
                    this.SendStat(this.PatternFirstLevel);
                }
                else if (type == typeof(Memo))
                {
                    // For example, with the topic "Transport" and the second-level title "Bus",
                    // this gives "Ouverture du mémo Transport (Bus)".
                    string Log = this.PatternSecondLevel + " (" + this.contextService.TitleSecondLevel + ")";
                    this.SendStat(Log);
                }
                else if (type == typeof(Result))
                {
                    // The PDF pattern ends with a space, so the title reads "Ouverture du PDF
                    // <title>".
                    string Log = this.PatternLastLevel + contextService.PDFRessource.Title;
                    this.SendStat(Log);
                }
                else if (type == typeof(string))
                {
                    // A string type marks the end of a procedure. ToLower fails on a null title,
                    // and that failure lands in the catch below.
                    if (contextService.TitleFirstLevel.ToLower().Equals("assistants médicaux"))
                    {
                        if (contextService.BreadCrumbs.Contains("Éligibilité"))
                        {
                            // "Objectifs" is only checked inside the "Éligibilité" branch, so when
                            // both labels are present the event reads "Fin de la procédure
                            // Objectifs".
                            if (contextService.BreadCrumbs.Contains("Objectifs"))
                            {
                                this.SendStat(PatternEndProcedure + "Objectifs");
                            }
                            else
                            {
                                this.SendStat(PatternEndProcedure + "Éligibilité");
                            }

                        }
                        else
                        {
                            // Without "Éligibilité" in the breadcrumbs, the step is taken to be
                            // "Montants des aides".
                            this.SendStat(PatternEndProcedure + "Montants des aides");
                        }
                    }
                    else
                    {
                        this.SendStat(this.PatternEndProcedure);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a null context value, is written to the console and the
                // event is dropped. The exception never reaches the caller.
                Console.WriteLine(e.Message);
            }

        }


        /// <summary>
        /// The properties and measurements are ignored, and only the event name is sent.
        /// </summary>
        public void SendStat(string message, Dictionary<string, string> properties, Dictionary<string, double> measurements)
        {

            Analytics.TrackEvent(message);
        }

        public  void initStat()
        {
            // The topic is lowercased and compared with lowercase French literals, so accents must
            // match exactly.
            switch (contextService.TitleFirstLevel.ToLower())
            {

                case "médicaments":

                    this.PatternFirstLevel = "Ouverture de la catégorie " + contextService.TitleFirstLevel;
                    this.PatternSecondLevel = "Ouverture d'un thème " + contextService.TitleFirstLevel;
                    this.PatternLastLevel = "Ouverture du PDF ";
                    this.PatternEndProcedure = "Fin de la procédure " + contextService.TitleFirstLevel;
                    break;

                case "dispositifs médicaux":

                    // This topic uses the fixed label "LPP" instead of the topic title.
                    this.PatternFirstLevel = "Ouverture de la catégorie LPP";
                    this.PatternSecondLevel = "Ouverture d'un LPP ";
                    this.PatternLastLevel = "Ouverture du PDF ";
                    this.PatternEndProcedure = "Fin de la procédure LPP ";

                    break;

                case "arrêt de travail":

                    this.PatternFirstLevel = "Ouverture de la catégorie " + contextService.TitleFirstLevel;
                    this.PatternSecondLevel = "Choix du motif d'AT ";
                    this.PatternLastLevel = "Ouverture du PDF ";
                    this.PatternEndProcedure = "Fin de la procédure " + contextService.TitleFirstLevel;

                    break;

                case "transport":

                    this.PatternFirstLevel = "Ouverture du mémo " + contextService.TitleFirstLevel;
                    this.PatternSecondLevel = "Ouverture du mémo " + contextService.TitleFirstLevel;
                    this.PatternLastLevel = "Ouverture du PDF ";
                    this.PatternEndProcedure = "Fin de la procédure " + contextService.TitleFirstLevel;

                    break;

                case "imagerie médicale":

                    this.PatternFirstLevel = "Ouverture de la catégorie " + contextService.TitleFirstLevel;
                    this.PatternSecondLevel = "Ouverture du mémo " + contextService.TitleFirstLevel;
                    this.PatternLastLevel = "Ouverture du PDF ";
                    this.PatternEndProcedure = "Fin de la procédure " + contextService.TitleFirstLevel;
                    break;

                // Only the first-level and end patterns are set here, so the second-level and PDF
                // patterns keep their earlier values.
                case "compléments nutritionnels oraux":

                    this.PatternFirstLevel = "Ouverture de la catégorie " + contextService.TitleFirstLevel;
                    this.PatternEndProcedure = "Fin de la procédure " + contextService.TitleFirstLevel;
                    break;

                case "assistants médicaux":

                    this.PatternFirstLevel = "Ouverture de la catégorie " + contextService.TitleFirstLevel;
                    this.PatternSecondLevel = "Ouverture du chemin ";
                    // No title is appended here, because SendStat(Type) adds the breadcrumb step
                    // itself for this topic.
                    this.PatternEndProcedure = "Fin de la procédure ";

                    break;

                case "lombalgie commune":


                    this.PatternFirstLevel = "Ouverture de la catégorie " + contextService.TitleFirstLevel;
                    this.PatternSecondLevel = "Ouverture du chemin ";
                    this.PatternEndProcedure = "Fin de la procédure " + contextService.TitleFirstLevel;

                    break;

                case "parcours de soins":

                    this.PatternFirstLevel = "Ouverture de la catégorie " + contextService.TitleFirstLevel;
                    this.PatternSecondLevel = "Ouverture du chemin ";
                    this.PatternEndProcedure = "Fin de la procédure " + contextService.TitleFirstLevel;

                    break;
            }
        }


    }
}
