/*
 * Builds the content for each category of memos. Every public Get…Category method returns a new
 * Category, and its Memos come from a private builder. Most builders assemble a decision graph in
 * code, linking questions, choices, sliders and collapsible sections to result objects by
 * reference. The cotation, assistant, antihypertensive, low back pain and care-pathway builders
 * read some or all of their content from embedded JSON through ExtractRessourceData and
 * DeserializeJsonData. No state is kept between calls, so each call rebuilds its graph, and nodes
 * reused inside one graph are shared instances, not copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ZalbeVel.Core.Models.Entities;
using Newtonsoft.Json;

namespace ZalbeVel.Core.Services
{
    /// <summary>
    /// Keeps no fields, so every result depends only on literals and embedded resources, and the
    /// methods can be called in any order. The Get…Category methods are the entry points; each
    /// pairs a fixed Id, Name and ShortName with a memo list built at call time. GetEligObj,
    /// GetLombalgieMemo and GetParcoursMemos are also public and can be called without going
    /// through a category.
    /// </summary>
    public class MockService : IMockService
    {
        #region Catégories
        /// <summary>
        /// Like the other getters, builds a new Category on each call. GetTransportMemos also
        /// rebuilds the whole question graph, so two calls give two independent graphs, and a
        /// caller that edits one leaves the other untouched.
        /// </summary>
        public Category GetTransportCategory()
        {
            return new Category() { Id = 2, Name = "Transport", ShortName = "Transport", Memos = GetTransportMemos() };
        }

        public Category GetLPPCategory()
        {
            return new Category() { Id = 3, Name = "Dispositifs médicaux", ShortName = "LPP", Memos = GetLPPMemos() };
        }

        public Category GetMedicamentsCategory()
        {
            return new Category() { Id = 4, Name = "Médicaments", ShortName = "Médicaments", Memos = GetMedicamentsMemos() };
        }

        /// <summary>
        /// Unlike the other getters, takes its memos from the static AtService.GetAtMemos rather
        /// than from a builder in this class, and passes that list on as it is.
        /// </summary>
        public Category GetATCategory()
        {
            return new Category() { Id = 1, Name = "Arrêt de travail", ShortName = "AT", Memos = AtService.GetAtMemos() };
        }

        public Category GetIMCategory()
        {
            return new Category() { Id = 5, Name = "Imagerie médicale", ShortName = "IM", Memos = GetIMMemos() };
        }

        public Category GetCNOCategory()
        {
            return new Category() { Id = 6, Name = "Compléments Nutritionnels Oraux", ShortName = "CNO", Memos = GetCNOMemos() };
        }

        /// <summary>
        /// The memo list holds one memo read from the cotation.json resource. A missing resource or
        /// malformed JSON throws out of this getter rather than giving an empty category.
        /// </summary>
        public Category GetCotationCategory()
        {
            return new Category() { Id = 7, Name = "Cotation", ShortName = "Cotation", Memos = GetCotation() };
        }

        /// <summary>
        /// Reads assistAide.json through GetAssitsMeds. The separate eligibility object in
        /// assistEligObj.json is not part of this category and is returned only by GetEligObj.
        /// </summary>
        public Category GetAssistCategory()
        {
            return new Category() { Id = 7, Name = "Assistants Médicaux", ShortName = "Assistants", Memos = GetAssitsMeds() };
        }

        /// <summary>
        /// The memo list comes from GetLombalgieMemo, which reads three JSON resources, so this
        /// getter throws if any one of them is missing or cannot be deserialized.
        /// </summary>
        public Category GetLombalgieCategory()
        {
            return new Category() { Id = 8, Name = "Lombalgie Commune", ShortName = "Lombalgie", Memos = GetLombalgieMemo() };
        }

        /// <summary>
        /// The memo list comes from GetParcoursMemos, which reads six embedded JSON resources on
        /// each call; all six must be present for the getter to return.
        /// </summary>
        public Category GetParcoursCategory()
        {
            return new Category() { Id = 8, Name = "Parcours de soins", ShortName = "Parcours", Memos = GetParcoursMemos() };
        }
        #endregion

        #region Transports
        /// <summary>
        /// Returns a one-element list holding a single memo whose content is a yes/no decision
        /// graph. Nodes are built bottom-up: results first, then the questions that point to them,
        /// so each object exists before it is referenced, and C# would reject a reference to a
        /// local declared further down. Three branches (hospital or work accident, long-term
        /// condition, prior agreement) repeat the same incapacity, must and hygiene questions as
        /// separate instances. They differ only in the results at their leaves.
        /// </summary>
        private List<Memo> GetTransportMemos()
        {
            // These constants hold the texts shared by the eight transport results and by the
            // repeated questions. Changing one constant changes every node that uses it, which
            // keeps the three parallel branches worded alike.
            const string transportTitle = "Mode de transport à prescrire :";
            const string prescriptionComplement = "Veuillez réaliser une prescription médicale de transport";
            const string agreementComplement = "Veuillez réaliser une demande d’accord préalable";
            // agreementDelay goes only into Complement2 of the four agreement results, so only the
            // prior-agreement branch shows the fifteen-day rule; the prescription results leave
            // Complement2 unset.
            const string agreementDelay = "Absence de réponse pendant 15 jours vaut accord";
            const string doubleDescription = "• VSL ou taxi conventionné\r\n• Véhicule personnel ou transport en commun si votre patient peut être accompagné d’un proche";
            const string hygieneTitle = "L'état de santé de votre patient nécessite le respect rigoureux de règles d’hygiène ou présente des risques d’effets secondaires pendant le transport ?";
            const string incapacityTitle = "Votre patient est-il en situation d'incapacité ou de déficience ?";
            const string mustTitle = "Votre patient doit :";

            var memos = new List<Memo>();

            // One Information instance is attached to both doublePrescription and doubleAgreement,
            // so an edit to its items appears in both results.
            var information = new Information()
            {
                Title = "Complément d'informations",
                Items = new List<InformationItem>()
                {
                    new InformationItem()
                    {
                        // The first detail ends with a line holding only "ou", so the two details
                        // read as alternatives when shown one after the other.
                        Title = "L'état de santé de votre patient nécessite :",
                        Details = new List<string>()
                        {
                            "Une aide au déplacement\n\nou\n",
                            "L'aide d'une tierce personne pour la transmission des informations nécessaires à l'équipe soignante en l'absence d'un accompagnant."
                        }
                    }
                }
            };

            // noCoverage carries only a title and is reached from one place: the no branch of the
            // long-term-condition incapacity question.
            var noCoverage = new ResultMessage() { Title = "Pas de prise en charge" };

            // Each prescription result pairs the shared title with a Message naming an image and a
            // transport mode, plus the prescription complement. The double variant also carries
            // the shared information block.
            var taxiPrescription = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeTaxiVSL", Description = "VSL ou taxi conventionné" }, Complement = prescriptionComplement };
            var personalPrescription = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeTransportPerso", Description = "Véhicule personnel ou transport en commun" }, Complement = prescriptionComplement };
            var ambulancePrescription = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeAmbulance", Description = "Ambulance" }, Complement = prescriptionComplement };
            var doublePrescription = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeDouble", Description = doubleDescription }, Complement = prescriptionComplement, Information = information };

            // The agreement results mirror the four prescription results field for field. They
            // swap the complement for the agreement one and add the delay text in Complement2, so
            // both sets must be kept in step when a mode changes.
            var taxiAgreement = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeTaxiVSL", Description = "VSL ou taxi conventionné" }, Complement = agreementComplement, Complement2 = agreementDelay };
            var personalAgreement = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeTransportPerso", Description = "Véhicule personnel ou transport en commun" }, Complement = agreementComplement, Complement2 = agreementDelay };
            var ambulanceAgreement = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeAmbulance", Description = "Ambulance" }, Complement = agreementComplement, Complement2 = agreementDelay };
            var doubleAgreement = new ResultMessage() { Title = transportTitle, Message = new Message() { Image = "IconeDouble", Description = doubleDescription }, Complement = agreementComplement, Complement2 = agreementDelay, Information = information };

            // Hospitalisation, accident du travail ou maladie professionnelle
            var hospitalHygieneQuestion = new MultipleQuestion()
            {
                Title = hygieneTitle,
                Questions = new List<Question>() { new YesNoQuestion() { NextYesContent = taxiPrescription, NextNoContent = doublePrescription } }
            };
            // One yes/no question covers the three conditions listed as QuestionComplements. Yes
            // ends at the ambulance prescription. No moves on to hospitalHygieneQuestion, whose
            // yes gives the taxi prescription and whose no gives the double prescription.
            var hospitalMustQuestion = new MultipleQuestion()
            {
                Title = mustTitle,
                Questions = new List<Question>()
                {
                    new YesNoQuestion()
                    {
                        // The same three condition texts appear again in the long-term-condition
                        // and agreement branches as separate lists, so a wording change needs
                        // three edits.
                        QuestionComplements = new List<string>() { "être **allongé** ou en **position demi-assise**", "être **brancardé** ou bénéficier d'un **portage**, être **surveillé par une personne qualifiée** ou être **sous oxygène**", "voyager dans des conditions **d'asepsie**" },
                        NextYesContent = ambulancePrescription,
                        NextNoContent = hospitalHygieneQuestion
                    }
                }
            };
            // Yes leads to hospitalMustQuestion and no ends at personalPrescription. The
            // long-term-condition branch has the same shape but ends its no answer at noCoverage
            // instead.
            var hospitalIncapacityQuestion = new MultipleQuestion()
            {
                Title = incapacityTitle,
                Questions = new List<Question>() { new YesNoQuestion() { NextYesContent = hospitalMustQuestion, NextNoContent = personalPrescription } }
            };
            // The first and third choices point to the same hospitalIncapacityQuestion instance,
            // so hospital stays and work-related care follow one path. The second choice skips all
            // questions and ends at the ambulance prescription.
            var patientSituation = new MultipleChoice()
            {
                Title = "Votre patient :",
                Choices = new List<Choice>()
                {
                    new Choice() { Description = "va être **hospitalisé** \nLes soins de chimiothérapie, de radiothérapie ou d’hémodialyse sont assimilés à une hospitalisation.", ChoiceContent = hospitalIncapacityQuestion },
                    new Choice() { Description = "doit nécessairement être **allongé** ou sous **surveillance constante**", ChoiceContent = ambulancePrescription },
                    new Choice() { Description = "reçoit des soins ou traitements en lien avec un **accident du travail** ou une **maladie professionnelle**", ChoiceContent = hospitalIncapacityQuestion }
                }
            };

            // ALD
            var aldHygieneQuestion = new MultipleQuestion()
            {
                Title = hygieneTitle,
                Questions = new List<Question>() { new YesNoQuestion() { NextYesContent = taxiPrescription, NextNoContent = doublePrescription } }
            };
            // Same shape as hospitalMustQuestion, but its no branch goes to aldHygieneQuestion, a
            // separate instance that leads to the same two prescription results.
            var aldMustQuestion = new MultipleQuestion()
            {
                Title = mustTitle,
                Questions = new List<Question>()
                {
                    new YesNoQuestion()
                    {
                        QuestionComplements = new List<string>() { "être **allongé** ou en **position demi-assise**", "être **brancardé** ou bénéficier d'un **portage**, être **surveillé par une personne qualifiée** ou être **sous oxygène**", "voyager dans des conditions **d'asepsie**" },
                        NextYesContent = ambulancePrescription,
                        NextNoContent = aldHygieneQuestion
                    }
                }
            };
            // The only node that ends at noCoverage. A patient in this branch with no incapacity
            // or deficiency gets no transport coverage, where the hospital branch would prescribe
            // personal transport.
            var aldIncapacityQuestion = new MultipleQuestion()
            {
                Title = incapacityTitle,
                Questions = new List<Question>() { new YesNoQuestion() { NextYesContent = aldMustQuestion, NextNoContent = noCoverage } }
            };
            // Reached when the first question is answered no. Yes enters the long-term-condition
            // chain. No falls through to patientSituation, so the hospital and work-accident
            // choices are offered only after both the agreement and long-term-condition criteria
            // were denied.
            var aldQuestion = new MultipleQuestion()
            {
                Title = "Le transport réalisé est-il en lien avec un traitement ou des examens liés à une ALD ?",
                Questions = new List<Question>() { new YesNoQuestion() { NextYesContent = aldIncapacityQuestion, NextNoContent = patientSituation } }
            };

            // Accord préalable
            var agreementHygieneQuestion = new MultipleQuestion()
            {
                Title = hygieneTitle,
                Questions = new List<Question>() { new YesNoQuestion() { NextYesContent = taxiAgreement, NextNoContent = doubleAgreement } }
            };
            // The agreement chain repeats the must and hygiene steps, but every leaf is an
            // agreement result, so each answer path here also shows the agreement complement and
            // the delay text.
            var agreementMustQuestion = new MultipleQuestion()
            {
                Title = mustTitle,
                Questions = new List<Question>()
                {
                    new YesNoQuestion()
                    {
                        QuestionComplements = new List<string>() { "être **allongé** ou en **position demi-assise**", "être **brancardé** ou bénéficier d'un **portage**, être **surveillé par une personne qualifiée** ou être **sous oxygène**", "voyager dans des conditions **d'asepsie**" },
                        NextYesContent = ambulanceAgreement,
                        NextNoContent = agreementHygieneQuestion
                    }
                }
            };
            // Yes continues to agreementMustQuestion; no ends at personalAgreement, the agreement
            // counterpart of personalPrescription.
            var agreementIncapacityQuestion = new MultipleQuestion()
            {
                Title = incapacityTitle,
                Questions = new List<Question>() { new YesNoQuestion() { NextYesContent = agreementMustQuestion, NextNoContent = personalAgreement } }
            };

            // Root of the transport graph. Example: a trip over 150 km gives yes, then incapacity
            // yes, must no and hygiene yes, which ends at taxiAgreement with the taxi image, the
            // agreement complement and the delay text. Answering no here leads instead to
            // aldQuestion and the long-term-condition chain.
            var firstQuestion = new MultipleQuestion()
            {
                Title = "Votre patient nécessite :",
                Questions = new List<Question>()
                {
                    new YesNoQuestion()
                    {
                        QuestionComplements = new List<string>() { "un transport > 150 km aller", "au moins 4 transports de plus de 50 km aller sur une période de 2 mois pour le même traitement", "de se rendre vers un CMPP ou un CAMSP" },
                        NextYesContent = agreementIncapacityQuestion,
                        NextNoContent = aldQuestion
                    }
                }
            };

            // PdfFileSource holds a bare file name in Link. This code does not check that the file
            // exists, so a renamed file shows up only where the link is opened.
            var transportMemo = new Memo()
            {
                Name = "Mémo Transport",
                ShortName = "Mémo Transport",
                Content = firstQuestion,
                PdfFileSource = new Ressource() { Title = "Transport", Link = "transports-prise-en-charge_assurance-maladie.pdf" }
            };

            memos.Add(transportMemo);
            return memos;
        }
        #endregion

        #region Dispositifs Médicaux
        /// <summary>
        /// Returns five memos, each wrapping a MultipleQuestion whose Questions are added in
        /// display order. In every yes/no list built here, each question before the last has one
        /// branch set to null and the other to a refusal or result, and the last question has both
        /// branches set. Questions are separate instances per memo, except in the sensor memo,
        /// where pumpQuestion is shared by two lists.
        /// </summary>
        private List<Memo> GetLPPMemos()
        {
            var memos = new List<Memo>();

            // Sièges coquilles
            var shellSeatRefused = new ResultMessage() { Title = "Le siège coquille de série n’est pas pris en charge par l’Assurance Maladie" };
            // The accepted result is a card with one item. Its Title states coverage, its
            // Description the requirement, and ResultItemOptions lists the renewal term, the
            // allowed accessory and the excluded items. The last option embeds its own dash list
            // with \n breaks.
            var shellSeatAccepted = new ResultCard()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem()
                    {
                        Title = "Le siège coquille de série est pris en charge par l’Assurance Maladie",
                        Description = "Le score GIR doit figurer sur la prescription et la demande d’accord préalable.",
                        ResultItemOptions = new List<string>()
                        {
                            "Echéance de renouvellement : 5 ans",
                            "Accessoire pouvant être prescrit : Tablette",
                            "Sa prise en charge exclut le remboursement de :\n - Coussins de positionnement des hanches/genoux\n - Coussin d’aide à la prévention des escarres\n - Fauteuil roulant manuel\n - Siège de série modulable et évolutif"
                        }
                    }
                }
            };
            // Created with an empty Questions list that the Add calls below fill; the order of
            // those calls is the order of the questions.
            var shellSeatQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            // The sitting and age questions both end at shellSeatRefused on no and leave the yes
            // branch null. Only girQuestion, added last, carries the accepted result.
            var sittingQuestion = new YesNoQuestion() { Description = "Le patient a-t-il une impossibilité de se maintenir en position assise sans un système de soutien ?", NextNoContent = shellSeatRefused, NextYesContent = null };
            var ageQuestion = new YesNoQuestion() { Description = "Votre patient est-il âgé de plus de 60 ans ?", NextNoContent = shellSeatRefused, NextYesContent = null };
            // The only LPP question with an Information block. It holds two items, one per level,
            // each with its own details. Yes gives shellSeatAccepted and no gives the shared
            // refusal.
            var girQuestion = new YesNoQuestion()
            {
                Description = "Votre patient est-il évalué dans les GIR 1 ou 2 selon la grille AGGIR ?",
                Information = new Information()
                {
                    Title = "Complément d'informations",
                    Items = new List<InformationItem>()
                    {
                        new InformationItem()
                        {
                            Title = "GIR 1 :",
                            Details = new List<string>()
                            {
                                "personnes confinées au lit ou au fauteuil, dont les fonctions mentales sont gravement altérées et qui nécessitent une présence indispensable et continue d’intervenants,",
                                "personnes en fin de vie."
                            }
                        },
                        new InformationItem()
                        {
                            Title = "GIR 2 :",
                            Details = new List<string>()
                            {
                                "personnes confinées au lit ou au fauteuil, dont les fonctions mentales ne sont pas totalement altérées et dont l’état exige une prise en charge pour la plupart des activités de la vie courante,",
                                "personnes dont les fonctions mentales sont altérées, mais qui sont capables de se déplacer et qui nécessitent une surveillance permanente."
                            }
                        }
                    }
                },
                NextNoContent = shellSeatRefused,
                NextYesContent = shellSeatAccepted
            };
            // Order here sets question order: sitting, then age, then level. Moving girQuestion
            // earlier would put the one question with both outcomes set ahead of the two with a
            // null yes branch.
            shellSeatQuestions.Questions.Add(sittingQuestion);
            shellSeatQuestions.Questions.Add(ageQuestion);
            shellSeatQuestions.Questions.Add(girQuestion);
            var shellSeatMemo = new Memo() { Name = "Sièges coquilles", ShortName = "Sièges coquilles", Content = shellSeatQuestions, PdfFileSource = new Ressource() { Title = "LPP (Sièges coquilles)", Link = "lpp_sieges_coquilles.pdf" } };

            // Fauteuils roulants manuels
            var wheelchairRefused = new ResultMessage() { Title = "Le fauteuil roulant manuel n’est pas pris en charge par l’Assurance Maladie" };
            var wheelchairRental = new ResultMessage() { Title = "Je peux prescrire la location hebdomadaire d’un fauteuil roulant manuel" };
            // The purchase result is a card with two items, one for patients able to propel
            // themselves and one for those who cannot. Its Description sends special cases to the
            // full memo.
            var wheelchairPurchase = new ResultCard()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Title = "Je peux prescrire, si mon patient est en capacité de se propulser", Description = "l’achat d’un fauteuil roulant pliant ou non pliant" },
                    new ResultItem() { Title = "Je peux prescrire, si mon patient n’est pas en capacité de se propulser", Description = "l’achat d’une poussette ou d’un fauteuil roulant à pousser" }
                },
                Description = "Cas particuliers pour les enfants handicapés et les sportifs : se référer au mémo complet"
            };
            var wheelchairQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            var mobilityQuestion = new YesNoQuestion() { Description = "Votre patient a-t-il une incapacité de déplacement due à une déficience motrice ?", NextNoContent = wheelchairRefused, NextYesContent = null };
            // Last wheelchair question: yes (temporary need) gives rental and no gives the
            // purchase card. mobilityQuestion, added first, holds the refusal.
            var temporaryQuestion = new YesNoQuestion() { Description = "Votre patient en a-t-il besoin de manière provisoire ?", NextNoContent = wheelchairPurchase, NextYesContent = wheelchairRental };
            wheelchairQuestions.Questions.Add(mobilityQuestion);
            wheelchairQuestions.Questions.Add(temporaryQuestion);
            var wheelchairMemo = new Memo() { Name = "Fauteuils roulants manuels", ShortName = "Fauteuils roulants manuels", Content = wheelchairQuestions, PdfFileSource = new Ressource() { Title = "LPP (Fauteuils roulants manuels)", Link = "lpp_fauteuils_roulants.pdf" } };

            // Lits médicaux
            var bedRefused = new ResultMessage() { Title = "Le lit médical n’est pas pris en charge par l’Assurance Maladie" };
            var standardBedRental = new ResultMessage() { Title = "Je prescris la location d’un lit standard" };
            var specificBedRental = new ResultMessage() { Title = "Je prescris la location d’un lit spécifique" };
            // A single-item card whose options list the three situations that allow purchase of a
            // specific bed.
            var specificBedPurchase = new ResultCard()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem()
                    {
                        Title = "Je peux prescrire l’achat d’un lit spécifique",
                        Description = "Votre patient a :",
                        ResultItemOptions = new List<string>() { "une perte d’autonomie durable", "une taille supérieure à 2 mètres", "le souhait d’un lit double" }
                    }
                }
            };
            var bedQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            var autonomyQuestion = new YesNoQuestion() { Description = "Votre patient est-il en perte d’autonomie motrice ?", NextNoContent = bedRefused, NextYesContent = null };
            // Reverses the usual pattern: yes ends at standard rental and no is left null.
            // specificPatientQuestion, added after it, ends at specific rental on yes and at the
            // purchase card on no.
            var morphologyQuestion = new YesNoQuestion() { Description = "Votre patient est un adulte de morphologie standard ?", NextNoContent = null, NextYesContent = standardBedRental };
            // The Description embeds a two-line bulleted list using \n and bullet characters. The
            // 135 kg and age figures are display text only; nothing here compares a value against
            // them.
            var specificPatientQuestion = new YesNoQuestion() { Description = "Votre patient est :\n• un enfant (3 à 12 ans ou taille < 146 cm)\n• une personne de plus de 135 kg", NextNoContent = specificBedPurchase, NextYesContent = specificBedRental };
            bedQuestions.Questions.Add(autonomyQuestion);
            bedQuestions.Questions.Add(morphologyQuestion);
            bedQuestions.Questions.Add(specificPatientQuestion);
            var bedMemo = new Memo() { Name = "Lits médicaux", ShortName = "Lits médicaux", Content = bedQuestions, PdfFileSource = new Ressource() { Title = "LPP (Lits médicaux)", Link = "lpp_lits_medicaux.pdf" } };

            // Coussins de positionnement
            var cushionRefused = new ResultMessage() { Title = "Le coussin de positionnement n’est pas pris en charge par l'Assurance Maladie" };
            // Cushion results: modular on yes to the deformation question and standard on no.
            // disabilityQuestion, added first, holds the refusal.
            var modularCushion = new ResultMessage() { Title = "Je peux prescrire un coussin modulaire avec ou sans plots (4 au maximum par coussin)" };
            var standardCushion = new ResultMessage() { Title = "Je peux prescrire un coussin standard" };
            var cushionQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            var disabilityQuestion = new YesNoQuestion() { Description = "Votre patient est-il polyhandicapé ?", NextNoContent = cushionRefused, NextYesContent = null };
            var deformationQuestion = new YesNoQuestion() { Description = "Votre patient a-t-il des déformations orthopédiques asymétriques ou symétriques en abduction bilatérale de hanche ?", NextNoContent = standardCushion, NextYesContent = modularCushion };
            cushionQuestions.Questions.Add(disabilityQuestion);
            cushionQuestions.Questions.Add(deformationQuestion);
            var cushionMemo = new Memo() { Name = "Coussins de positionnement des hanches et des genoux en position allongée", ShortName = "Coussins de positionnement", Content = cushionQuestions, PdfFileSource = new Ressource() { Title = "LPP (Coussins de positionnement)", Link = "lpp_coussins_positionnement.pdf" } };

            // Freestyle Libre
            const string pumpQuestionText = "Votre patient est-il sous pompe ou multi-injections d’insuline (≥ à 3 par jour) ?";
            // The self-monitoring text is a constant because both the child and adult questions
            // use it, and renewalTitle is shared by both renewal results.
            const string selfMonitoringQuestionText = "Votre patient pratique-t-il trois autosurveillances glycémiques ou plus par jour ?";
            const string renewalTitle = "Renouvellement de prescription de Freestyle Libre ® pour une longue durée (maximum 1 an)";

            var initiationReserved = new ResultMessage() { Title = "L’initiation de Freestyle Libre ® est réservée aux diabétologues ou aux pédiatres expérimentés en diabétologie." };
            var prescriptionReserved = new ResultMessage() { Title = "La prescription initiale et le 1er renouvellement doivent être réalisés par un diabétologue ou un pédiatre expérimenté en diabétologie. A défaut, Freestyle Libre ® n’est pas pris en charge par l’Assurance maladie." };
            var freestyleRefused = new ResultMessage() { Title = "Le lecteur et les capteurs Freestyle Libre ® ne sont pas pris en charge par l'Assurance maladie." };
            // childRenewal and adultRenewal share a title. The child text adds a cap of two
            // readers per four years, which the adult text leaves out, and both cap sensors at 26
            // a year.
            var childRenewal = new ResultMessage()
            {
                Title = renewalTitle,
                Description = "Le lecteur a une durée d’utilisation de 4 ans.\r\n\r\nLe nombre maximal de lecteurs remboursés est fixé à 2 lecteurs pour 4 ans.\r\n\r\nUn capteur a une durée d’utilisation de 14 jours.\r\n\r\nLe nombre de capteurs remboursés est limité à 26 par an."
            };
            var adultRenewal = new ResultMessage()
            {
                Title = renewalTitle,
                Description = "Le lecteur a une durée d’utilisation de 4 ans.\r\n\r\nLe nombre de capteurs remboursés est limité à 26 par an par patient.\r\n\r\nUn capteur a une durée d’utilisation de 14 jours."
            };

            // One pumpQuestion instance is added to both childQuestions and adultQuestions, so any
            // change to its text or branches applies to both age paths. The two self-monitoring
            // questions are separate because their yes results differ.
            var pumpQuestion = new YesNoQuestion() { Description = pumpQuestionText, NextYesContent = null, NextNoContent = freestyleRefused };
            var childSelfMonitoringQuestion = new YesNoQuestion() { Description = selfMonitoringQuestionText, NextYesContent = childRenewal, NextNoContent = freestyleRefused };
            var adultSelfMonitoringQuestion = new YesNoQuestion() { Description = selfMonitoringQuestionText, NextYesContent = adultRenewal, NextNoContent = freestyleRefused };
            var childQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            childQuestions.Questions.Add(pumpQuestion);
            childQuestions.Questions.Add(childSelfMonitoringQuestion);
            var adultQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            adultQuestions.Questions.Add(pumpQuestion);
            adultQuestions.Questions.Add(adultSelfMonitoringQuestion);

            // Each age picker carries its next content directly. Under four ends at the refusal; 4
            // to 18 and over 18 enter question lists that differ only in their final result.
            var underFour = new PickerQuestion() { Description = "Moins de 4 ans", PickerNextContent = freestyleRefused };
            var fourToEighteen = new PickerQuestion() { Description = "De 4 à 18 ans", PickerNextContent = childQuestions };
            var overEighteen = new PickerQuestion() { Description = "Plus de 18 ans", PickerNextContent = adultQuestions };
            // Pickers are added oldest first, so the age list holds over 18, then 4 to 18, then
            // under 4.
            var ageQuestions = new List<Question>();
            ageQuestions.Add(overEighteen);
            ageQuestions.Add(fourToEighteen);
            ageQuestions.Add(underFour);
            var patientAge = new MultipleQuestion() { Title = "Âge de votre patient", Questions = ageQuestions };

            // obtainedQuestion ends at initiationReserved on no and leaves yes null.
            // prescriberQuestion, added second, sends yes to the age step and no to
            // prescriptionReserved. Example: yes at the prescriber question, then 4 to 18, then
            // past the pump question and yes on self-monitoring, ends at childRenewal.
            var obtainedQuestion = new YesNoQuestion() { Description = "Votre patient a-t-il obtenu une prescription Freestyle Libre ® ?", NextYesContent = null, NextNoContent = initiationReserved };
            var prescriberQuestion = new YesNoQuestion() { Description = "La prescription initiale de Freestyle Libre ® et son 1er renouvellement ont-elles été faites par un diabétologue ou un pédiatre expérimenté en diabétologie ?", NextYesContent = patientAge, NextNoContent = prescriptionReserved };
            var freestyleQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            freestyleQuestions.Questions.Add(obtainedQuestion);
            freestyleQuestions.Questions.Add(prescriberQuestion);
            // This memo is built without a PdfFileSource, unlike the four memos above.
            var freestyleMemo = new Memo() { Name = "Freestyle Libre ®", ShortName = "Freestyle Libre ®", Content = freestyleQuestions };

            // The memos go into the list in this Add order, which does not depend on the order
            // they were built in.
            memos.Add(shellSeatMemo);
            memos.Add(wheelchairMemo);
            memos.Add(bedMemo);
            memos.Add(cushionMemo);
            memos.Add(freestyleMemo);
            return memos;
        }
        #endregion

        #region Médicaments
        /// <summary>
        /// Returns three memos: upper respiratory infections built here as a graph, metformin, and
        /// the antihypertensive memo read from JSON. The infection graph starts at a choice of
        /// infection, then an age picker list, then an ordered pair of yes/no questions on
        /// penicillin allergy and cephalosporin contraindication, then form or test choices. It
        /// ends at ResultMeasure items with drug, dose and duration. Many leaf and choice objects
        /// are single instances referenced from several branches, so an edit to one appears in
        /// every branch that holds it.
        /// </summary>
        private List<Memo> GetMedicamentsMemos()
        {
            // Drug names and class titles are constants reused across measures, so changing one
            // string here renames that drug in every result that lists it.
            const string penicillinesA = "Pénicillines A";
            const string cephalosporines = "Céphalosporines";
            const string macrolides = "Macrolides et apparentés";
            const string quinolones = "Quinolones";
            const string amoxicilline = "Amoxicilline (Clamoxyl®, Hiconcil® et génériques)";
            const string amoxicillineClavulanique = "Amoxicilline + Acide clavulanique (Augmentin®, Ciblor® et génériques)";
            const string cefpodoxime = "Cefpodoxime proxétil (Orelox® et génériques)";
            const string cefotiam = "Céfotiam hexétil (Taketiam®, Texodil®)";
            const string cefuroxime = "Céfuroxime axétil (Cépazine®, Zinnat® et génériques)";
            const string azithromycine = "Azithromycine (Zithromax® et génériques)";
            const string clarithromycine = "Clarithromycine (Naxy®, Zeclar® et génériques)";
            const string josamycine = "Josamycine (Josacine®)";
            const string levofloxacine = "Lévofloxacine (Tavanic®)";
            const string moxifloxacine = "Moxifloxacine (Izilox®)";
            const string pristinamycine = "Pristinamycine (Pyostacine®)";
            const string cotrimoxazole = "Sulfaméthoxazole + Triméthoprime (Bactrim® et génériques)";
            // The combined dose texts hold two lines separated by \n. They are display strings and
            // are not parsed into numbers.
            const string cotrimoxazoleMeasure = "30 mg/kg/j sulfaméthoxazole +\n6 mg/kg/j triméthoprime";
            const string pediazole = "Erythromycine et Sulfafurazole (Pediazole®)";
            const string pediazoleMeasure = "50 mg/kg/j érythromycine +\n150 mg/kg/j sulfafurazole";
            // Used as the Duration of the amoxicillin-clavulanate item in both infant and child
            // otitis, so the two age groups share this text.
            const string conjunctivitisDuration = "8 - 10 jours\n(si sd. otite-conjonctivite)";
            // allergyQuestion and cephalosporinQuestion are the texts of the two yes/no questions
            // that open each age path of angina, otitis and sinusitis, except the angina
            // under-three picker. The remaining constants title the choice screens and label their
            // options.
            const string allergyQuestion = "Votre patient est-il allergique aux pénicillines ?";
            const string cephalosporinQuestion = "Les céphalosporines sont-elles contre-indiquées chez votre patient ?";
            const string tdrTitle = "Résultat du TDR :";
            const string macIsaacTitle = "Score de Mac Isaac :";
            const string otitisTitle = "Otite moyenne aiguë";
            const string sinusitisTitle = "Sinusite :";
            const string ageTitle = "Âge de votre patient";
            const string congestiveText = "congestive ou séro-muqueuse";
            const string purulentText = "purulente";
            const string noisyText = "avec symptômes bruyants";
            const string quietText = "avec symptômes peu bruyants";
            const string maxillaryText = "maxillaire ou frontale";
            const string riskText = "aiguë avec facteur de risque ou sévère";
            const string dentalText = "maxillaire d'origine dentaire";
            const string frontalText = "frontale, ethmoïdale, sphénoïdale";
            const string acuteMaxillaryText = "maxillaire aiguë purulente non compliquée avec suspicion d’une infection bactérienne";
            const string unilateralText = "maxillaire unilatérale associée à une infection dentaire manifeste homolatérale de l’arc dentaire supérieur";

            var memos = new List<Memo>();

            // One noAntibiotic instance ends many branches: negative tests, low scores, the
            // youngest angina picker, rhinopharyngitis, and congestive and quiet otitis forms.
            var noAntibiotic = new ResultMessage() { Title = "Pas de traitement antibiotique" };

            // Angine
            var anginaChildPenicillin = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>() { new ResultItem() { Description = amoxicilline, Measure = "50 mg/kg/j", Duration = "6 jours" } }
            };
            // Child and adult measures use different dose units. Child doses are per kilogram per
            // day and adult doses are fixed daily amounts; for amoxicillin in angina that is 50
            // mg/kg/j for children against 2 g/j for adults.
            var anginaChildCephalosporin = new ResultMeasure()
            {
                Title = cephalosporines,
                Items = new List<ResultItem>() { new ResultItem() { Description = cefpodoxime, Measure = "8 mg/kg/j", Duration = "5 jours" } }
            };
            // A three-item measure in which each ResultItem keeps its own dose and duration, so
            // azithromycin at 3 days sits next to the other two at 5.
            var anginaChildMacrolide = new ResultMeasure()
            {
                Title = macrolides,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = azithromycine, Measure = "20 mg/kg/j", Duration = "3 jours" },
                    new ResultItem() { Description = clarithromycine, Measure = "15 mg/kg/j", Duration = "5 jours" },
                    new ResultItem() { Description = josamycine, Measure = "50 mg/kg/j", Duration = "5 jours" }
                }
            };
            var anginaAdultPenicillin = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>() { new ResultItem() { Description = amoxicilline, Measure = "2 g/j", Duration = "6 jours" } }
            };
            var anginaAdultCephalosporin = new ResultMeasure()
            {
                Title = cephalosporines,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = cefotiam, Measure = "400 mg/j", Duration = "5 jours" },
                    new ResultItem() { Description = cefpodoxime, Measure = "200 mg/j", Duration = "5 jours" },
                    new ResultItem() { Description = cefuroxime, Measure = "500 mg/j", Duration = "4 jours" }
                }
            };
            var anginaAdultMacrolide = new ResultMeasure()
            {
                Title = macrolides,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = azithromycine, Measure = "500 mg/j", Duration = "3 jours" },
                    new ResultItem() { Description = clarithromycine, Measure = "500 mg/j", Duration = "5 jours" },
                    new ResultItem() { Description = josamycine, Measure = "2 g/j", Duration = "5 jours" }
                }
            };

            // Sinusite
            var hospitalisation = new ResultMessage() { Title = "Hospitalisation - Antibiothérapie parentérale" };
            // Sinusitis measures for children. The same instances are reached from both the
            // under-six and six-to-fourteen trees through the shared risk and dental choices.
            var sinusitisChildPenicillin = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>() { new ResultItem() { Description = amoxicilline, Measure = "80 - 90 mg/kg/j", Duration = "7 - 10 jours" } }
            };
            var sinusitisChildPenicillinClavulanic = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>() { new ResultItem() { Description = amoxicillineClavulanique, Measure = "80 mg/kg/j", Duration = "7 - 10 jours" } }
            };
            var sinusitisChildCephalosporin = new ResultMeasure()
            {
                Title = cephalosporines,
                Items = new List<ResultItem>() { new ResultItem() { Description = cefpodoxime, Measure = "8 mg/kg/j", Duration = "8 - 10 jours" } }
            };
            // Has no Title, unlike the other measures in this block; the item alone names the
            // drug.
            var sinusitisChildCotrimoxazole = new ResultMeasure()
            {
                Items = new List<ResultItem>() { new ResultItem() { Description = cotrimoxazole, Measure = cotrimoxazoleMeasure, Duration = "8 - 10 jours" } }
            };
            var sinusitisAdultPenicillinClavulanic = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>() { new ResultItem() { Description = amoxicillineClavulanique, Measure = "3 g/j", Duration = "7 jours" } }
            };
            var sinusitisAdultPenicillin = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>() { new ResultItem() { Description = amoxicilline, Measure = "3 g/j", Duration = "7 jours" } }
            };
            var sinusitisAdultCephalosporin = new ResultMeasure()
            {
                Title = cephalosporines,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = cefotiam, Measure = "400 mg/j", Duration = "5 jours" },
                    new ResultItem() { Description = cefpodoxime, Measure = "400 mg/j", Duration = "5 jours" },
                    new ResultItem() { Description = cefuroxime, Measure = "500 mg/j", Duration = "5 jours" }
                }
            };
            var sinusitisAdultQuinolone = new ResultMeasure()
            {
                Title = quinolones,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = levofloxacine, Measure = "500 mg/j", Duration = "7 jours" },
                    new ResultItem() { Description = moxifloxacine, Measure = "400 mg/j", Duration = "7 jours" },
                    new ResultItem() { Description = pristinamycine, Measure = "2 g/j", Duration = "4 jours" }
                }
            };
            // sinusitisFrontalQuinolone and severeSinusitisQuinolone list the same two items but
            // are separate objects. Only the severe one carries the Description urging specialist
            // advice, so keep them apart when editing.
            var sinusitisFrontalQuinolone = new ResultMeasure()
            {
                Title = quinolones,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = levofloxacine, Measure = "500 mg/j", Duration = "7 jours" },
                    new ResultItem() { Description = moxifloxacine, Measure = "400 mg/j", Duration = "7 jours" }
                }
            };
            var severeSinusitisQuinolone = new ResultMeasure()
            {
                Title = quinolones,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = levofloxacine, Measure = "500 mg/j", Duration = "7 jours" },
                    new ResultItem() { Description = moxifloxacine, Measure = "400 mg/j", Duration = "7 jours" }
                },
                Description = "Avant toute prescription médicamenteuse, un avis spécialisé pour discuter d’une éventuelle hospitalisation, de prélèvements bactériologiques, d’imagerie et d’antibiothérapie parentérale est indispensable."
            };

            // Otite
            var otitisInfantPenicillin = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = amoxicilline, Measure = "80 - 90 mg/kg/j", Duration = "8 - 10 jours" },
                    new ResultItem() { Description = amoxicillineClavulanique, Measure = "80 mg/kg/j", Duration = conjunctivitisDuration }
                }
            };
            // The infant and child otitis penicillin measures differ only in the amoxicillin
            // duration: 8 to 10 days under two years and 5 days from two to fourteen. The
            // clavulanate item shares conjunctivitisDuration.
            var otitisChildPenicillin = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = amoxicilline, Measure = "80 - 90 mg/kg/j", Duration = "5 jours" },
                    new ResultItem() { Description = amoxicillineClavulanique, Measure = "80 mg/kg/j", Duration = conjunctivitisDuration }
                }
            };
            // The adult otitis tree has no form choice, so each item carries a Title telling which
            // form it applies to.
            var otitisAdultPenicillin = new ResultMeasure()
            {
                Title = penicillinesA,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Title = "Si purulente", Description = amoxicilline, Measure = "3 g/j", Duration = "5 jours" },
                    new ResultItem() { Title = "Si purulente avec syndrome otite-conjonctive", Description = amoxicillineClavulanique, Measure = "3 g/j", Duration = "5 jours" }
                }
            };
            var otitisInfantCephalosporin = new ResultMeasure()
            {
                Title = cephalosporines,
                Items = new List<ResultItem>() { new ResultItem() { Description = cefpodoxime, Measure = "8 mg/kg/j", Duration = "8 - 10 jours" } }
            };
            var otitisChildCephalosporin = new ResultMeasure()
            {
                Title = cephalosporines,
                Items = new List<ResultItem>() { new ResultItem() { Description = cefpodoxime, Measure = "8 mg/kg/j", Duration = "5 jours" } }
            };
            var otitisAdultCephalosporin = new ResultMeasure()
            {
                Title = cephalosporines,
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = cefotiam, Measure = "400 mg/j", Duration = "5 jours" },
                    new ResultItem() { Description = cefpodoxime, Measure = "400 mg/j", Duration = "5 jours" },
                    new ResultItem() { Description = cefuroxime, Measure = "500 mg/j", Duration = "5 jours" }
                }
            };
            // The alternative measures have no Title because they do not belong to one drug class.
            // The infant and child versions differ only in the cotrimoxazole duration.
            var otitisInfantAlternative = new ResultMeasure()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = pediazole, Measure = pediazoleMeasure, Duration = "10 jours" },
                    new ResultItem() { Description = cotrimoxazole, Measure = cotrimoxazoleMeasure, Duration = "8 - 10 jours" }
                }
            };
            var otitisChildAlternative = new ResultMeasure()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = pediazole, Measure = pediazoleMeasure, Duration = "10 jours" },
                    new ResultItem() { Description = cotrimoxazole, Measure = cotrimoxazoleMeasure, Duration = "5 jours" }
                }
            };
            var otitisAdultAlternative = new ResultMeasure()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Description = cotrimoxazole, Measure = "800 mg/j sulfaméthoxazole +\n160 mg/j triméthoprime", Duration = "5 jours" }
                }
            };

            // Angine : arbre de décision
            var negativeTdr = new Choice() { Description = "TDR négatif", ChoiceContent = noAntibiotic };
            // The negative-test choice and the low-score choice are single instances placed in
            // several choice lists. The positive counterparts are created inline each time because
            // each one points to a different measure.
            var lowMacIsaac = new Choice() { Description = "Mac Isaac < 2", ChoiceContent = noAntibiotic };
            // Under three years the angina path asks nothing and ends at noAntibiotic.
            var anginaUnderThree = new PickerQuestion() { Description = "Moins de 3 ans", PickerNextContent = noAntibiotic };

            // Child angina asks no score question: a no on allergy goes straight to the test
            // result, with the penicillin measure on a positive test.
            var anginaChildAllergy = new YesNoQuestion()
            {
                Description = allergyQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = tdrTitle,
                    Choices = new List<Choice>() { negativeTdr, new Choice() { Description = "TDR positif", ChoiceContent = anginaChildPenicillin } }
                },
                NextYesContent = null
            };
            // Both branches are set. No gives the cephalosporin measure on a positive test and yes
            // gives the macrolide measure. Each branch holds its own MultipleChoice that contains
            // the shared negative-test choice.
            var anginaChildCephalosporinQuestion = new YesNoQuestion()
            {
                Description = cephalosporinQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = tdrTitle,
                    Choices = new List<Choice>() { negativeTdr, new Choice() { Description = "TDR positif", ChoiceContent = anginaChildCephalosporin } }
                },
                NextYesContent = new MultipleChoice()
                {
                    Title = tdrTitle,
                    Choices = new List<Choice>() { negativeTdr, new Choice() { Description = "TDR positif", ChoiceContent = anginaChildMacrolide } }
                }
            };
            // Allergy question first and contraindication second; every age list in this method
            // uses that order.
            var anginaChildQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            anginaChildQuestions.Questions.Add(anginaChildAllergy);
            anginaChildQuestions.Questions.Add(anginaChildCephalosporinQuestion);
            var anginaChild = new PickerQuestion() { Description = "De 3 à 14 ans", PickerNextContent = anginaChildQuestions };

            // Adults go through a score choice before the test. A score under 2 ends at
            // noAntibiotic without a test, and a score of 2 or more leads to the test choice.
            // Example: not allergic, score 3 and a positive test give anginaAdultPenicillin, 2 g/j
            // for 6 days.
            var anginaAdultAllergy = new YesNoQuestion()
            {
                Description = allergyQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = macIsaacTitle,
                    Choices = new List<Choice>()
                    {
                        lowMacIsaac,
                        new Choice()
                        {
                            Description = "Mac Isaac ≥ 2",
                            ChoiceContent = new MultipleChoice()
                            {
                                Title = tdrTitle,
                                Choices = new List<Choice>() { negativeTdr, new Choice() { Description = "TDR positif", ChoiceContent = anginaAdultPenicillin } }
                            }
                        }
                    }
                },
                NextYesContent = null
            };
            // Each branch has three nested levels (score, test, measure), built inline twice. The
            // branches differ only in the leaf: the cephalosporin measure on no and the macrolide
            // measure on yes.
            var anginaAdultCephalosporinQuestion = new YesNoQuestion()
            {
                Description = cephalosporinQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = macIsaacTitle,
                    Choices = new List<Choice>()
                    {
                        lowMacIsaac,
                        new Choice()
                        {
                            Description = "Mac Isaac ≥ 2",
                            ChoiceContent = new MultipleChoice()
                            {
                                Title = tdrTitle,
                                Choices = new List<Choice>() { negativeTdr, new Choice() { Description = "TDR positif", ChoiceContent = anginaAdultCephalosporin } }
                            }
                        }
                    }
                },
                NextYesContent = new MultipleChoice()
                {
                    Title = macIsaacTitle,
                    Choices = new List<Choice>()
                    {
                        lowMacIsaac,
                        new Choice()
                        {
                            Description = "Mac Isaac ≥ 2",
                            ChoiceContent = new MultipleChoice()
                            {
                                Title = tdrTitle,
                                Choices = new List<Choice>() { negativeTdr, new Choice() { Description = "TDR positif", ChoiceContent = anginaAdultMacrolide } }
                            }
                        }
                    }
                }
            };
            var anginaAdultQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            anginaAdultQuestions.Questions.Add(anginaAdultAllergy);
            anginaAdultQuestions.Questions.Add(anginaAdultCephalosporinQuestion);
            var anginaAdult = new PickerQuestion() { Description = "15 ans et plus", PickerNextContent = anginaAdultQuestions };

            // Age pickers are added oldest first here and in the otitis and sinusitis lists, so
            // each age list starts with adults.
            var anginaAges = new List<Question>();
            anginaAges.Add(anginaAdult);
            anginaAges.Add(anginaChild);
            anginaAges.Add(anginaUnderThree);
            // The infection choice wraps the age list in a MultipleQuestion titled with ageTitle;
            // otitis and sinusitis are wrapped the same way.
            var anginaChoice = new Choice() { Description = "Angine aiguë", ChoiceContent = new MultipleQuestion() { Title = ageTitle, Questions = anginaAges } };

            // The one infection with no questions: choosing it ends directly at noAntibiotic.
            var rhinopharyngitisChoice = new Choice() { Description = "Rhinopharyngite aiguë", ChoiceContent = noAntibiotic };

            // Otite : arbre de décision
            var otitisInfantAllergy = new YesNoQuestion()
            {
                Description = allergyQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = otitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = congestiveText, ChoiceContent = noAntibiotic },
                        new Choice() { Description = purulentText, ChoiceContent = otitisInfantPenicillin }
                    }
                },
                NextYesContent = null
            };
            // Under two years the form choice decides alone. Congestive ends at noAntibiotic, and
            // purulent ends at the cephalosporin measure when cephalosporins are allowed and at
            // the alternative measure otherwise.
            var otitisInfantCephalosporinQuestion = new YesNoQuestion()
            {
                Description = cephalosporinQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = otitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = congestiveText, ChoiceContent = noAntibiotic },
                        new Choice() { Description = purulentText, ChoiceContent = otitisInfantCephalosporin }
                    }
                },
                NextYesContent = new MultipleChoice()
                {
                    Title = otitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = congestiveText, ChoiceContent = noAntibiotic },
                        new Choice() { Description = purulentText, ChoiceContent = otitisInfantAlternative }
                    }
                }
            };
            var otitisInfantQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            otitisInfantQuestions.Questions.Add(otitisInfantAllergy);
            otitisInfantQuestions.Questions.Add(otitisInfantCephalosporinQuestion);
            var otitisInfant = new PickerQuestion() { Description = "De 3 mois à moins de 2 ans", PickerNextContent = otitisInfantQuestions };

            // From two to fourteen, purulent otitis adds one more choice: noisy symptoms lead to
            // the penicillin measure and quiet symptoms to noAntibiotic. Example: not allergic,
            // purulent and noisy gives amoxicillin at 80 to 90 mg/kg/j for 5 days.
            var otitisChildAllergy = new YesNoQuestion()
            {
                Description = allergyQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = otitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = congestiveText, ChoiceContent = noAntibiotic },
                        new Choice()
                        {
                            Description = purulentText,
                            ChoiceContent = new MultipleChoice()
                            {
                                Title = otitisTitle,
                                Choices = new List<Choice>()
                                {
                                    new Choice() { Description = noisyText, ChoiceContent = otitisChildPenicillin },
                                    new Choice() { Description = quietText, ChoiceContent = noAntibiotic }
                                }
                            }
                        }
                    }
                },
                NextYesContent = null
            };
            // Both branches have the same two-level shape; only the noisy-symptom leaf changes,
            // cephalosporin on no and the alternative measure on yes.
            var otitisChildCephalosporinQuestion = new YesNoQuestion()
            {
                Description = cephalosporinQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = otitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = congestiveText, ChoiceContent = noAntibiotic },
                        new Choice()
                        {
                            Description = purulentText,
                            ChoiceContent = new MultipleChoice()
                            {
                                Title = otitisTitle,
                                Choices = new List<Choice>()
                                {
                                    new Choice() { Description = noisyText, ChoiceContent = otitisChildCephalosporin },
                                    new Choice() { Description = quietText, ChoiceContent = noAntibiotic }
                                }
                            }
                        }
                    }
                },
                NextYesContent = new MultipleChoice()
                {
                    Title = otitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = congestiveText, ChoiceContent = noAntibiotic },
                        new Choice()
                        {
                            Description = purulentText,
                            ChoiceContent = new MultipleChoice()
                            {
                                Title = otitisTitle,
                                Choices = new List<Choice>()
                                {
                                    new Choice() { Description = noisyText, ChoiceContent = otitisChildAlternative },
                                    new Choice() { Description = quietText, ChoiceContent = noAntibiotic }
                                }
                            }
                        }
                    }
                }
            };
            var otitisChildQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            otitisChildQuestions.Questions.Add(otitisChildAllergy);
            otitisChildQuestions.Questions.Add(otitisChildCephalosporinQuestion);
            var otitisChild = new PickerQuestion() { Description = "De 2 à 14 ans", PickerNextContent = otitisChildQuestions };

            // Adults skip every form choice. The allergy no branch ends straight at
            // otitisAdultPenicillin, whose item titles carry the form distinction instead.
            var otitisAdultAllergy = new YesNoQuestion() { Description = allergyQuestion, NextNoContent = otitisAdultPenicillin, NextYesContent = null };
            var otitisAdultCephalosporinQuestion = new YesNoQuestion() { Description = cephalosporinQuestion, NextNoContent = otitisAdultCephalosporin, NextYesContent = otitisAdultAlternative };
            var otitisAdultQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            otitisAdultQuestions.Questions.Add(otitisAdultAllergy);
            otitisAdultQuestions.Questions.Add(otitisAdultCephalosporinQuestion);
            var otitisAdult = new PickerQuestion() { Description = "15 ans et plus", PickerNextContent = otitisAdultQuestions };

            var otitisAges = new List<Question>();
            otitisAges.Add(otitisAdult);
            otitisAges.Add(otitisChild);
            otitisAges.Add(otitisInfant);
            var otitisChoice = new Choice() { Description = "Otite moyenne aiguë", ChoiceContent = new MultipleQuestion() { Title = ageTitle, Questions = otitisAges } };

            // Sinusite : arbre de décision
            var complicatedSinusitis = new Choice() { Description = "ethmoïdale, sphénoïdale et frontale compliquée", ChoiceContent = hospitalisation };
            // These six choices, like complicatedSinusitis above them, are shared by the under-six
            // and six-to-fourteen trees. Each pairs the risk or dental text with one child
            // measure, and the two cephalosporin choices point to the same measure.
            var riskPenicillin = new Choice() { Description = riskText, ChoiceContent = sinusitisChildPenicillin };
            var dentalPenicillinClavulanic = new Choice() { Description = dentalText, ChoiceContent = sinusitisChildPenicillinClavulanic };
            var riskCephalosporin = new Choice() { Description = riskText, ChoiceContent = sinusitisChildCephalosporin };
            var dentalCephalosporin = new Choice() { Description = dentalText, ChoiceContent = sinusitisChildCephalosporin };
            var riskCotrimoxazole = new Choice() { Description = riskText, ChoiceContent = sinusitisChildCotrimoxazole };
            var dentalCotrimoxazole = new Choice() { Description = dentalText, ChoiceContent = sinusitisChildCotrimoxazole };

            // Under six, a maxillary or frontal form opens a second choice between risk and dental
            // origin, and the complicated form ends at hospitalisation. Example: not allergic,
            // maxillary, dental origin gives amoxicillin-clavulanate at 80 mg/kg/j for 7 to 10
            // days.
            var sinusitisUnderSixAllergy = new YesNoQuestion()
            {
                Description = allergyQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = sinusitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = maxillaryText, ChoiceContent = new MultipleChoice() { Title = sinusitisTitle, Choices = new List<Choice>() { riskPenicillin, dentalPenicillinClavulanic } } },
                        complicatedSinusitis
                    }
                },
                NextYesContent = null
            };
            // The cephalosporin measure on no and cotrimoxazole on yes, for both the risk and
            // dental forms.
            var sinusitisUnderSixCephalosporinQuestion = new YesNoQuestion()
            {
                Description = cephalosporinQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = sinusitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = maxillaryText, ChoiceContent = new MultipleChoice() { Title = sinusitisTitle, Choices = new List<Choice>() { riskCephalosporin, dentalCephalosporin } } },
                        complicatedSinusitis
                    }
                },
                NextYesContent = new MultipleChoice()
                {
                    Title = sinusitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = maxillaryText, ChoiceContent = new MultipleChoice() { Title = sinusitisTitle, Choices = new List<Choice>() { riskCotrimoxazole, dentalCotrimoxazole } } },
                        complicatedSinusitis
                    }
                }
            };
            var sinusitisUnderSixQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            sinusitisUnderSixQuestions.Questions.Add(sinusitisUnderSixAllergy);
            sinusitisUnderSixQuestions.Questions.Add(sinusitisUnderSixCephalosporinQuestion);
            var sinusitisUnderSix = new PickerQuestion() { Description = "Moins de 6 ans", PickerNextContent = sinusitisUnderSixQuestions };

            // The six-to-fourteen allergy branch holds the same content as the under-six one, but
            // in new MultipleChoice objects around the shared choices.
            var sinusitisChildAllergy = new YesNoQuestion()
            {
                Description = allergyQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = sinusitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = maxillaryText, ChoiceContent = new MultipleChoice() { Title = sinusitisTitle, Choices = new List<Choice>() { riskPenicillin, dentalPenicillinClavulanic } } },
                        complicatedSinusitis
                    }
                },
                NextYesContent = null
            };
            var sinusitisChildCephalosporinQuestion = new YesNoQuestion()
            {
                Description = cephalosporinQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Title = sinusitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = maxillaryText, ChoiceContent = new MultipleChoice() { Title = sinusitisTitle, Choices = new List<Choice>() { riskCephalosporin, dentalCephalosporin } } },
                        complicatedSinusitis
                    }
                },
                NextYesContent = new MultipleChoice()
                {
                    Title = sinusitisTitle,
                    Choices = new List<Choice>()
                    {
                        new Choice()
                        {
                            // Here the risk choice is created inline with a pristinamycin measure
                            // at 50 mg/kg/j, while the dental choice is the shared cotrimoxazole
                            // one. This is the only point where the two child age trees differ in
                            // content.
                            Description = maxillaryText,
                            ChoiceContent = new MultipleChoice()
                            {
                                Title = sinusitisTitle,
                                Choices = new List<Choice>()
                                {
                                    new Choice()
                                    {
                                        Description = riskText,
                                        ChoiceContent = new ResultMeasure()
                                        {
                                            Items = new List<ResultItem>() { new ResultItem() { Description = pristinamycine, Measure = "50 mg/kg/j", Duration = "8 - 10 jours" } }
                                        }
                                    },
                                    dentalCotrimoxazole
                                }
                            }
                        },
                        complicatedSinusitis
                    }
                }
            };
            var sinusitisChildQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            sinusitisChildQuestions.Questions.Add(sinusitisChildAllergy);
            sinusitisChildQuestions.Questions.Add(sinusitisChildCephalosporinQuestion);
            var sinusitisChild = new PickerQuestion() { Description = "De 6 à 14 ans", PickerNextContent = sinusitisChildQuestions };

            // severeSinusitis is one instance shared by all three adult choice lists, so the
            // severe case always ends at severeSinusitisQuinolone whatever the allergy answers.
            var severeSinusitis = new Choice() { Description = "grave à risque de complication grave", ChoiceContent = severeSinusitisQuinolone };
            // The adult sinusitis choice lists carry no Title and four options. When not allergic,
            // the frontal and unilateral forms get amoxicillin-clavulanate at 3 g/j and acute
            // maxillary gets amoxicillin alone at 3 g/j, all for 7 days.
            var sinusitisAdultAllergy = new YesNoQuestion()
            {
                Description = allergyQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = frontalText, ChoiceContent = sinusitisAdultPenicillinClavulanic },
                        severeSinusitis,
                        new Choice() { Description = acuteMaxillaryText, ChoiceContent = sinusitisAdultPenicillin },
                        new Choice() { Description = unilateralText, ChoiceContent = sinusitisAdultPenicillinClavulanic }
                    }
                },
                NextYesContent = null
            };
            // When cephalosporins are allowed, three forms share sinusitisAdultCephalosporin. When
            // they are contraindicated, frontal forms get the two-item quinolone measure and
            // maxillary forms the three-item one that adds pristinamycin.
            var sinusitisAdultCephalosporinQuestion = new YesNoQuestion()
            {
                Description = cephalosporinQuestion,
                NextNoContent = new MultipleChoice()
                {
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = frontalText, ChoiceContent = sinusitisAdultCephalosporin },
                        severeSinusitis,
                        new Choice() { Description = acuteMaxillaryText, ChoiceContent = sinusitisAdultCephalosporin },
                        new Choice() { Description = unilateralText, ChoiceContent = sinusitisAdultCephalosporin }
                    }
                },
                NextYesContent = new MultipleChoice()
                {
                    Choices = new List<Choice>()
                    {
                        new Choice() { Description = frontalText, ChoiceContent = sinusitisFrontalQuinolone },
                        severeSinusitis,
                        new Choice() { Description = acuteMaxillaryText, ChoiceContent = sinusitisAdultQuinolone },
                        new Choice() { Description = unilateralText, ChoiceContent = sinusitisAdultQuinolone }
                    }
                }
            };
            var sinusitisAdultQuestions = new MultipleQuestion() { Questions = new List<Question>() };
            sinusitisAdultQuestions.Questions.Add(sinusitisAdultAllergy);
            sinusitisAdultQuestions.Questions.Add(sinusitisAdultCephalosporinQuestion);
            var sinusitisAdult = new PickerQuestion() { Description = "15 ans et plus", PickerNextContent = sinusitisAdultQuestions };

            var sinusitisAges = new List<Question>();
            sinusitisAges.Add(sinusitisAdult);
            sinusitisAges.Add(sinusitisChild);
            sinusitisAges.Add(sinusitisUnderSix);
            var sinusitisChoice = new Choice() { Description = "Sinusite", ChoiceContent = new MultipleQuestion() { Title = ageTitle, Questions = sinusitisAges } };

            // Infection choices are added as angina, otitis, rhinopharyngitis, sinusitis, and that
            // is their list order.
            var infectionChoices = new List<Choice>();
            infectionChoices.Add(anginaChoice);
            infectionChoices.Add(otitisChoice);
            infectionChoices.Add(rhinopharyngitisChoice);
            infectionChoices.Add(sinusitisChoice);
            var infectionType = new MultipleChoice() { Title = "Type d'infection", Information = null, Choices = infectionChoices };

            // The only memo built in code in this method with a PdfFileSource.
            var infectionsMemo = new Memo()
            {
                Name = "Infections respiratoires hautes",
                ShortName = "Infections respiratoires hautes",
                Content = infectionType,
                PdfFileSource = new Ressource() { Title = "Antibiothérapie (Infections respiratoires hautes)", Link = "antibio_infections_respiratoires.pdf" }
            };

            // Metformine
            var metforminCarousel = new Carousel();
            // The intro screen: its NextContent is the carousel created just above, and ButtonText
            // labels the step to it.
            var metforminIntro = new MessageContent()
            {
                Description = "La metformine occupe une place centrale dans la prise en charge du patient diabétique de type 2 en initiation d'un traitement médicamenteux et lors des intensifications",
                NextContent = metforminCarousel,
                ButtonText = "Commencer"
            };
            var metforminMemo = new Memo() { Name = "Prescription de metformine", ShortName = "Prescription de metformine", Content = metforminIntro };

            // The antihypertensive memo is read from its resource at this point, so a missing or
            // malformed resource makes the whole method throw and the other two memos are lost
            // with it.
            memos.Add(infectionsMemo);
            memos.Add(metforminMemo);
            memos.Add(GetAntiHtaMemo());
            return memos;
        }

        /// <summary>
        /// Loads a complete Memo, content graph included, from the embedded antihypertenseurs.json.
        /// The resource name must match the manifest name exactly, and derived content types come
        /// back only where the JSON names them with "$type", which DeserializeJsonData honours.
        /// </summary>
        private Memo GetAntiHtaMemo()
        {
            var json = ExtractRessourceData("ZalbeVel.Core.Data.antihypertenseurs.json");
            return DeserializeJsonData<Memo>(json);
        }
        #endregion

        #region Imagerie Médicale
        /// <summary>
        /// Returns two memos built in code. The radiography memo's topography choice leads to
        /// indication lists or result cards, and the MRI memo's location and pathology choices lead
        /// to two-step collapse lists. The MRI graph is built first but added second.
        /// </summary>
        private List<Memo> GetIMMemos()
        {
            const string secondIntention = "2ème intention si bilan initial non contributif";
            const string suspectedPathology = "Pathologie suspectée :";
            const string indicationsTitle = "Votre patient est-il concerné par l'une des indications médicales suivantes ?";
            const string noIndicationText = "Mon patient n'est concerné par aucune de ces indications médicales";

            // One options list is shared by every specialised result item below, so its single
            // sentence is edited in one place.
            var specialistOptions = new List<string>() { "Les examens spécialisés concernent des situations pour lesquelles un entretien avec un spécialiste de radiologie ou de médecine nucléaire est recommandé" };

            // Each result is a one-item list so that it can serve directly as a Collapse's Items;
            // several pathologies share the same list.
            var standardXRay = new List<ResultItem>() { new ResultItem() { Title = "Bilan radiologique standard" } };
            var mri = new List<ResultItem>() { new ResultItem() { Title = "IRM" } };
            var specialisedMri = new List<ResultItem>() { new ResultItem() { Title = "Examen spécialisé IRM", ResultItemOptions = specialistOptions } };
            var scintigraphyMri = new List<ResultItem>() { new ResultItem() { Title = "Examens spécialisés : scintigraphie, IRM", ResultItemOptions = specialistOptions } };
            var ultrasoundAfterFailure = new List<ResultItem>() { new ResultItem() { Title = "Echographie (en cas d'échec du traitement médical)" } };
            var earlyMri = new List<ResultItem>() { new ResultItem() { Title = "IRM diagnostic précoce" } };
            var ultrasoundMriScanner = new List<ResultItem>() { new ResultItem() { Title = "Echographie + Examens spécialisés IRM/scanner", ResultItemOptions = specialistOptions } };
            var noFurtherExam = new List<ResultItem>() { new ResultItem() { Title = "Examen supplémentaire non-indiqué" } };
            var arthrography = new List<ResultItem>() { new ResultItem() { Title = "Examens spécialisés\n• arthro-IRM\n• arthro scanner", ResultItemOptions = specialistOptions } };
            var mriOrUltrasound = new List<ResultItem>() { new ResultItem() { Title = "En cas d'échec du traitement médical IRM ou Echographie si douleurs péri-trochantériennes" } };
            var mriOrScintigraphy = new List<ResultItem>() { new ResultItem() { Title = "IRM ou scintigraphie" } };
            var ultrasound = new List<ResultItem>() { new ResultItem() { Title = "Echographie" } };

            // A single first-step Collapse is placed first in every MultipleCollapse below, so all
            // pathologies show the same standard X-ray first step.
            var firstIntention = new Collapse() { Title = "1ère intention", Items = standardXRay };

            // Each MultipleCollapse pairs that shared first step with a second step built from one
            // of the result lists. Eleven variants cover the pathology choices that lead to a
            // collapse.
            var mriCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = mri } } };
            var specialisedMriCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = specialisedMri } } };
            var scintigraphyMriCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = scintigraphyMri } } };
            var ultrasoundAfterFailureCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = ultrasoundAfterFailure } } };
            var earlyMriCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = earlyMri } } };
            var ultrasoundMriScannerCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = ultrasoundMriScanner } } };
            var arthrographyCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = arthrography } } };
            var noFurtherExamCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = noFurtherExam } } };
            var mriOrUltrasoundCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = mriOrUltrasound } } };
            var mriOrScintigraphyCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = mriOrScintigraphy } } };
            var ultrasoundCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { firstIntention, new Collapse() { Title = secondIntention, Items = ultrasound } } };

            // Knee pathologies, two of which point to the same mriCollapse instance. Example:
            // choosing the first pathology gives the standard X-ray step first, then the
            // specialised MRI item with the shared options sentence.
            var kneePathologies = new List<Choice>()
            {
                new Choice() { Description = "**Gonarthose**", ChoiceContent = specialisedMriCollapse },
                new Choice() { Description = "**Syndrome douloureux régional complexe (algodystrophie)** post traumatisme", ChoiceContent = scintigraphyMriCollapse },
                new Choice() { Description = "**Lésions méniscales ou chrondrales ou corps étranger** gonalgie avec blocage", ChoiceContent = mriCollapse },
                new Choice() { Description = "**Lésions ligamentaires** gonalgie avec sensation de dérobement/mouvements anormaux (tiroir…)", ChoiceContent = mriCollapse },
                new Choice() { Description = "**Tendinites** (patte d’oie, rotulienne, quadricipitale, syndrome de l’essuie-glace (bandelette de Maissiat)…", ChoiceContent = ultrasoundAfterFailureCollapse },
                new Choice() { Description = "**Ostéonécrose condylienne**", ChoiceContent = earlyMriCollapse },
                new Choice() { Description = "**Arthrite**, inflammatoire, infectieuse, chondrocalcinose\n**Tumeurs**", ChoiceContent = ultrasoundMriScannerCollapse }
            };
            // Hip pathologies. The first choice ends at noFurtherExamCollapse, so its second step
            // holds the item saying no extra exam is indicated; two choices share
            // earlyMriCollapse.
            var hipPathologies = new List<Choice>()
            {
                new Choice() { Description = "**Coxarthrose**", ChoiceContent = noFurtherExamCollapse },
                new Choice() { Description = "**Conflit fémoro-acétabulaire** de l’adulte, jeune sportif (douleur aux mouvements répétitifs de flexion)", ChoiceContent = arthrographyCollapse },
                new Choice() { Description = "**Ostéonécrose aseptique** (homme, jeune ATCD : traumatisme, corticoïdes, diabète, alcool...)", ChoiceContent = earlyMriCollapse },
                new Choice() { Description = "**Fissure de fatigue** (sujet jeune sportif ou sujet âgé)", ChoiceContent = earlyMriCollapse },
                new Choice() { Description = "**Pathologie abarticulaire** tendinobursites : trochanter, ischio-jambiers, adducteurs, psoas, pubis, fessiers", ChoiceContent = mriOrUltrasoundCollapse },
                new Choice() { Description = "**Syndrome douloureux régional complexe (algodystrophie)** post traumatique grossesse ou post partum", ChoiceContent = mriCollapse },
                new Choice() { Description = "**Coxite :** inflammatoire, infectieuse, chondrocalcinose\n**Tumeurs**", ChoiceContent = ultrasoundMriScannerCollapse }
            };
            // The last foot choice is the only pathology that ends at a ResultCard rather than a
            // collapse pair; its two items are plain statements without options.
            var footPathologies = new List<Choice>()
            {
                new Choice() { Description = "**Fracture ou fissure de fatigue** (sujet sportif, femme ménopausée, corticothérapie...)", ChoiceContent = earlyMriCollapse },
                new Choice() { Description = "**Syndrome douloureux régional complexe (algodystrophie)** post traumatisme récent ou post chirurgical", ChoiceContent = mriOrScintigraphyCollapse },
                new Choice() { Description = "**Ostéite** (pied diabétique)", ChoiceContent = earlyMriCollapse },
                new Choice() { Description = "**Arthrose** (cheville et sous talienne) : presque toujours post traumatique", ChoiceContent = noFurtherExamCollapse },
                new Choice() { Description = "**Arthrite, synovite, goutte, chondrocalcinose**", ChoiceContent = ultrasoundCollapse },
                new Choice()
                {
                    Description = "**Aponévrose plantaire, maladie de Ledderhose, tendinopathie** et **hallux valgus**",
                    ChoiceContent = new ResultCard()
                    {
                        Items = new List<ResultItem>()
                        {
                            new ResultItem() { Title = "L'aponévrosite plantaire, la maladie de Ledderhose et les tendinopathies sont des diagnostics cliniques qui nécessitent un bilan radiologique et une échographie uniquement en cas d'atypie clinique ou d'évolution anormale." },
                            new ResultItem() { Title = "Pour un hallux valgus, le bilan radiologie est indiqué uniquement en pré-opératoire." }
                        }
                    }
                }
            };

            // Each location wraps its pathology list in a MultipleChoice with the same title. The
            // foot one omits Information = null, which leaves the property at the same default.
            var kneeChoice = new Choice() { Description = "du genou", ChoiceContent = new MultipleChoice() { Title = suspectedPathology, Information = null, Choices = kneePathologies } };
            var hipChoice = new Choice() { Description = "de la hanche", ChoiceContent = new MultipleChoice() { Title = suspectedPathology, Information = null, Choices = hipPathologies } };
            var footChoice = new Choice() { Description = "de cheville ou du pied", ChoiceContent = new MultipleChoice() { Title = suspectedPathology, Choices = footPathologies } };
            var locationChoices = new List<Choice>();
            locationChoices.Add(kneeChoice);
            locationChoices.Add(hipChoice);
            locationChoices.Add(footChoice);
            var mriRequest = new MultipleChoice() { Title = "Demande d'imagerie médicale pour douleur non traumatique après bilan clinique :", Information = null, Choices = locationChoices };

            // Crâne
            var skullNotEligible = new ResultMessage() { Title = "Sauf cas particulier, votre patient ne semble pas présenter d'indication pour une radiographie du crâne. Cet examen n'est pas éligible au remboursement par l'Assurance Maladie" };
            // For eligible skull and face indications the act code is in the Description of a
            // ResultMessage; the tumour card below puts its codes in the Measure of each item.
            var skullEligible = new ResultMessage() { Title = "Les conditions de remboursement sont remplies pour une radiographie du crâne selon 1 ou 2 incidences", Description = "Libellé CCAM : LAQK003" };
            // Only the primary-tumour indication leads here, offering both the one-or-two-view
            // code and the three-or-more-view code.
            var skullTumourEligible = new ResultCard()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem() { Title = "Les conditions de remboursement sont remplies pour une radiographie du crâne selon 1 ou 2 incidences", Measure = "Libellé CCAM : LAQK003" },
                    new ResultItem() { Title = "Les conditions de remboursement sont remplies pour une radiographie du crâne selon 3 incidences ou plus", Measure = "Libellé CCAM : LAQK005" }
                }
            };
            // Eight listed indications each lead to a result. DefaultChoice holds the not-eligible
            // result, and DefaultValidateText holds the text saying none of the indications apply.
            var skullIndications = new MultipleChoice()
            {
                Title = indicationsTitle,
                Choices = new List<Choice>()
                {
                    new Choice() { Description = "surveillance de cathéter de dérivation d’une hydrocéphalie", ChoiceContent = skullEligible },
                    new Choice() { Description = "ostéomyélite", ChoiceContent = skullEligible },
                    new Choice() { Description = "ostéomalacie", ChoiceContent = skullEligible },
                    new Choice() { Description = "maladies osseuses métaboliques et maladie de Paget", ChoiceContent = skullEligible },
                    new Choice() { Description = "myélome", ChoiceContent = skullEligible },
                    new Choice() { Description = "métastases osseuses", ChoiceContent = skullEligible },
                    new Choice() { Description = "tumeurs osseuses primitives du crâne", ChoiceContent = skullTumourEligible },
                    new Choice() { Description = "suspicion de maltraitance chez l’enfant", ChoiceContent = skullEligible }
                },
                DefaultChoice = new Choice() { Description = "DefaultChoice", ChoiceContent = skullNotEligible },
                DefaultValidateText = noIndicationText
            };

            // Massif facial
            var faceNotEligible = new ResultMessage() { Title = "Sauf cas particulier, votre patient ne semble pas présenter d'indication pour une radiographie du massif facial. Cet examen n'est pas éligible au remboursement par l'Assurance Maladie" };
            var faceEligible = new ResultMessage() { Title = "Les conditions de remboursement sont remplies pour une radiographie du massif facial selon 1 ou 2 incidences", Description = "Libellé CCAM : LAQK003" };
            // The same pattern as the skull list, with three indications that all share
            // faceEligible and a default leading to faceNotEligible.
            var faceIndications = new MultipleChoice()
            {
                Title = indicationsTitle,
                Choices = new List<Choice>()
                {
                    new Choice() { Description = "sinusite aiguë maxillaire ou frontale après échec d'un traitement bien conduit", ChoiceContent = faceEligible },
                    new Choice() { Description = "recherche de corps étranger radio opaque", ChoiceContent = faceEligible },
                    new Choice() { Description = "traumatisme orbitaire", ChoiceContent = faceEligible }
                },
                DefaultChoice = new Choice() { Description = "DefaultChoice", ChoiceContent = faceNotEligible },
                DefaultValidateText = noIndicationText
            };

            // Thorax
            var thoraxResult = new ResultCard()
            {
                Title = "Radiographie",
                Items = new List<ResultItem>()
                {
                    new ResultItem()
                    {
                        // The thorax and abdomen choices ask no question: each goes straight to a
                        // card of non-indications with the act code in Measure. Only the thorax
                        // card has a Title.
                        Title = "La radio ne peut pas être facturée dans les situations de « non-indication » notamment :",
                        Measure = "Libellé CCAM : ZBQK002",
                        ResultItemOptions = new List<string>()
                        {
                            "infections des voies aériennes hautes isolées",
                            "suivi périodique de l'hypertension artérielle",
                            "suivi périodique de l'insuffisance cardiaque congestive chronique et des cardiomyopathies",
                            "en préopératoire de chirurgie non cardiothoracique chez les adultes de moins de 60 ans sans pathologie cardio-pulmonaire ou avec pathologie cardio-pulmonaire stable."
                        }
                    }
                }
            };

            // Abdomen
            var abdomenResult = new ResultCard()
            {
                Items = new List<ResultItem>()
                {
                    new ResultItem()
                    {
                        Title = "La radio ne peut pas être facturée dans les situations de « non-indication » notamment chez l’adulte :",
                        Measure = "Libellé CCAM : ZCQK002",
                        ResultItemOptions = new List<string>()
                        {
                            "douleurs abdominales",
                            "syndromes occlusifs",
                            "saignement gastro-intestinal aigu, hématémèse, mélaena",
                            "pathologies vésiculaires, biliaires et pancréatiques"
                        }
                    }
                }
            };

            // The IconChoice instances are stored as Choice so that they fit the List<Choice>, and
            // the Icon string is carried alongside the usual fields.
            Choice skullChoice = new IconChoice() { Description = "Crâne", Icon = "IconeCrane", ChoiceContent = skullIndications };
            Choice faceChoice = new IconChoice() { Description = "Massif facial", Icon = "IconeMassifFacial", ChoiceContent = faceIndications };
            Choice thoraxChoice = new IconChoice() { Description = "Thorax", Icon = "IconeThorax", ChoiceContent = thoraxResult };
            Choice abdomenChoice = new IconChoice() { Description = "Abdomen sans préparation (ASP)", Icon = "IconeAbdomen", ChoiceContent = abdomenResult };
            var topographyChoices = new List<Choice>();
            topographyChoices.Add(skullChoice);
            topographyChoices.Add(faceChoice);
            topographyChoices.Add(thoraxChoice);
            topographyChoices.Add(abdomenChoice);
            var topography = new MultipleChoice() { Title = "Type de topographie :", Information = null, Choices = topographyChoices };

            // Radiography is added before the MRI memo, even though the MRI graph was built first.
            var memos = new List<Memo>();
            var radiographyMemo = new Memo() { Name = "Radiographie (crâne, massif facial, thorax, ASP)", ShortName = "Radiographie", Content = topography };
            var mriMemo = new Memo() { Name = "IRM des membres inférieurs", ShortName = "Demande d'IRM", Content = mriRequest };
            memos.Add(radiographyMemo);
            memos.Add(mriMemo);
            return memos;
        }
        #endregion

        #region Compléments Nutritionnels Oraux
        /// <summary>
        /// Returns one memo: an intro message, then a list of four indications. Each indication
        /// leads to one yes/no question, whose answers lead to one of two sliders, and the slider
        /// outcomes are collapses or messages.
        /// </summary>
        private List<Memo> GetCNOMemos()
        {
            // The prescription text is used both as a ResultItem title inside the CNO collapses
            // and as the title of cnoMessage, so both show the same wording.
            const string cnoPrescription = "• Alimentation enrichie\n\n• CNO hyper énergétique en 1 ou 2 unités par jour\n ou\n• CNO hyper énergétique et hyper protidique en 1 ou 2 unités par jour en cas d’albuminémie < 35 g/l";
            const string reassessment = "Réévaluation du poids et du statut nutritionnel à 1 semaine ou 2 semaines selon le statut des apports spontanés initiaux";
            const string specialCases = "Sauf cas particuliers : fin de vie, troubles comportementaux";
            const string sliderTitle = "Evaluation des apports alimentaires";
            const string sliderDescription = "Évaluer les apports alimentaires de votre patient par rapport au plat principal";

            // Each complement list becomes the question text of one yes/no question whose
            // Description is null.
            var weightLossComplements = new List<string>() { "La perte de poids de votre patient est-elle supérieure ou égale à 10% en 1 mois ou à 15% en 6 mois ?" };
            var bmiComplements = new List<string>() { "L’IMC de votre patient est-il inférieur à 18 kg/m2 ?" };
            var mnaComplements = new List<string>();
            var albuminComplements = new List<string>() { "L’albuminémie de votre patient est-elle inférieure à 30 g/L ?" };

            var enrichedFood = new List<ResultItem>() { new ResultItem() { Title = "Alimentation enrichie, évaluation à 15 jours" } };
            // cnoItems is one list shared by the first-step and second-step CNO collapses.
            var cnoItems = new List<ResultItem>() { new ResultItem() { Title = cnoPrescription, ResultItemOptions = new List<string>() { reassessment } } };
            var specialistItems = new List<ResultItem>() { new ResultItem() { Title = "Avis d'un spécialiste en vue d'une nutrition entérale", ResultItemOptions = new List<string>() { specialCases } } };

            var enrichedFoodFirst = new Collapse() { Title = "1ère intention", Items = enrichedFood };
            var cnoFirst = new Collapse() { Title = "1ère intention", Items = cnoItems };
            var cnoSecond = new Collapse() { Title = "2ème intention", Items = cnoItems };
            var cnoMessage = new ResultMessage() { Title = cnoPrescription, Description = reassessment };
            var specialistSecond = new Collapse() { Title = "2ème intention", Items = specialistItems };
            var specialistMessage = new ResultMessage() { Title = "Avis spécialiste en vue d'une nutrition entérale", Description = specialCases };

            // severeCollapse puts CNO first and the specialist second; moderateCollapse puts
            // enriched food first and CNO second.
            var severeCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { cnoFirst, specialistSecond } };
            var moderateCollapse = new MultipleCollapse() { CollapseList = new List<Collapse>() { enrichedFoodFirst, cnoSecond } };

            // Both sliders run from 0 to 10 with LimitValue 5 and share a title and description.
            // They differ only in their SupContent and InfContent outcomes.
            var moderateSlider = new SliderObject() { Title = sliderTitle, Description = sliderDescription, MinValue = 0, MaxValue = 10, LimitValue = 5, SupContent = severeCollapse, InfContent = specialistMessage };
            var severeSlider = new SliderObject() { Title = sliderTitle, Description = sliderDescription, MinValue = 0, MaxValue = 10, LimitValue = 5, SupContent = moderateCollapse, InfContent = cnoMessage };

            // All four yes/no questions send yes to moderateSlider and no to severeSlider, so the
            // indication picked changes only the question text, never the outcome.
            var weightLossQuestion = new YesNoQuestion() { Description = null, QuestionComplements = weightLossComplements, NextYesContent = moderateSlider, NextNoContent = severeSlider };
            var bmiQuestion = new YesNoQuestion() { Description = null, QuestionComplements = bmiComplements, NextYesContent = moderateSlider, NextNoContent = severeSlider };
            var mnaQuestion = new YesNoQuestion() { Description = null, QuestionComplements = mnaComplements, NextYesContent = moderateSlider, NextNoContent = severeSlider };
            var albuminQuestion = new YesNoQuestion() { Description = null, QuestionComplements = albuminComplements, NextYesContent = moderateSlider, NextNoContent = severeSlider };

            // Each question is wrapped alone in a MultipleQuestion so that it can serve as a
            // choice's content.
            var weightLossQuestions = new MultipleQuestion() { Questions = new List<Question>() { weightLossQuestion } };
            var bmiQuestions = new MultipleQuestion() { Questions = new List<Question>() { bmiQuestion } };
            var mnaQuestions = new MultipleQuestion() { Questions = new List<Question>() { mnaQuestion } };
            var albuminQuestions = new MultipleQuestion() { Questions = new List<Question>() { albuminQuestion } };

            var noUndernutrition = new ResultMessage() { Title = "Votre patient ne présente pas de signes de dénutrition nécéssitant la prescrition de CNO." };
            // Four indications plus a DefaultChoice ending at noUndernutrition, paired with the
            // text stating that none apply.
            var indications = new MultipleChoice()
            {
                Title = "Votre patient âgé de plus de 70 ans est-il concerné par l'une des indications médicales suivantes ?",
                Choices = new List<Choice>()
                {
                    new Choice() { Description = "perte de poids ≥ 5% en 1 mois ou ≥ 10% en 6 mois", ChoiceContent = weightLossQuestions },
                    new Choice() { Description = "IMC ≤ 21", ChoiceContent = bmiQuestions },
                    new Choice() { Description = "Mini Nutritional Assessment (MNA) ≤ 17/30", ChoiceContent = mnaQuestions },
                    new Choice() { Description = "albuminémie < 35 g/L", ChoiceContent = albuminQuestions }
                },
                DefaultChoice = new Choice() { Description = "DefaultChoice", ChoiceContent = noUndernutrition },
                DefaultValidateText = "Mon patient n'est concerné par aucune de ces indications médicales"
            };
            // The entry point of the memo; its ButtonText labels the step to the indications.
            var intro = new MessageContent()
            {
                Description = "Les CNO sont remboursables dans le cadre de la dénutrition.\nUn focus est fait sur leur prescription chez la personne âgée de plus de 70 ans.\n\nL'objectif des CNO est un apport supplémentaire minimal de 400 kcal par jour et de 30g par jour de protéines en cas d'hypoalbuminémie selon recommandation de la HAS.",
                NextContent = indications,
                ButtonText = "Commencer"
            };

            var memos = new List<Memo>();
            var cnoMemo = new Memo() { Name = "Compléments Nutritionnels Oraux", ShortName = "CNO", Content = intro };
            memos.Add(cnoMemo);
            return memos;
        }
        #endregion

        #region Cotation
        /// <summary>
        /// Wraps the one Memo in cotation.json in a list, so the category holds exactly one memo.
        /// The resource is read again on every call.
        /// </summary>
        private List<Memo> GetCotation()
        {
            var json = ExtractRessourceData("ZalbeVel.Core.Data.cotation.json");
            var result = DeserializeJsonData<Memo>(json);
            return new List<Memo>() { result };
        }
        #endregion

        #region Assistant médical
        /// <summary>
        /// Wraps the one Memo in assistAide.json in a list, reading the resource again on every
        /// call.
        /// </summary>
        private List<Memo> GetAssitsMeds()
        {
            var json = ExtractRessourceData("ZalbeVel.Core.Data.assistAide.json");
            var result = DeserializeJsonData<Memo>(json);
            return new List<Memo>() { result };
        }

        /// <summary>
        /// Public and separate from the category getters: returns the root MultipleChoice stored in
        /// assistEligObj.json, read fresh on each call.
        /// </summary>
        public MultipleChoice GetEligObj()
        {
            var json = ExtractRessourceData("ZalbeVel.Core.Data.assistEligObj.json");
            return DeserializeJsonData<MultipleChoice>(json);
        }
        #endregion

        #region Lombalgie
        /// <summary>
        /// Mixes JSON and code: the three duration outcomes are read from resources, and the intro
        /// and duration question around them are built here. The first two resources are read as
        /// IntroMessage and the third as MultipleCollapse; since each is assigned to ChoiceContent,
        /// both types must convert to that property's type.
        /// </summary>
        public List<Memo> GetLombalgieMemo()
        {
            // These resource names contain non-ASCII letters and must match the embedded manifest
            // names exactly, character for character.
            var acuteJson = ExtractRessourceData("ZalbeVel.Core.Data.Lombalgieaigüe.json");
            var acute = DeserializeJsonData<IntroMessage>(acuteJson);

            var subacuteJson = ExtractRessourceData("ZalbeVel.Core.Data.Lombalgiesubaigüe.json");
            var subacute = DeserializeJsonData<IntroMessage>(subacuteJson);

            var chronicJson = ExtractRessourceData("ZalbeVel.Core.Data.Lombalgiechronique.json");
            var chronic = DeserializeJsonData<MultipleCollapse>(chronicJson);

            // The durations (under one month, one to three months, over three months) are added to
            // the choice list in that order.
            var acuteChoice = new Choice() { Description = "Moins d'un mois", ChoiceContent = acute };
            var subacuteChoice = new Choice() { Description = "Entre un et trois mois", ChoiceContent = subacute };
            var chronicChoice = new Choice() { Description = "Depuis plus de trois mois", ChoiceContent = chronic };

            var duration = new MultipleChoice() { Title = "Depuis combien de temps votre patient souffre-t-il de douleur lombaire avec ou sans radiculalgie ?", Choices = new List<Choice>() };
            duration.Choices.Add(acuteChoice);
            duration.Choices.Add(subacuteChoice);
            duration.Choices.Add(chronicChoice);

            var intro = new MessageContent()
            {
                Description = "La lombalgie commune est un diagnostic d'élimination qui correspond à une douleur lombaire en dehors d'une cause inflammatoire, tumorale, infectieuse ou fractuaire (y compris le tassement vertébral)",
                ButtonText = "Commencer",
                NextContent = duration
            };
            var memo = new Memo() { Name = "Lombalgie Commune", ShortName = "Lombalgie", Content = intro };
            return new List<Memo>() { memo };
        }
        #endregion

        #region Parcours de soins
        /// <summary>
        /// Builds three pathway memos of the same shape. Each has two Choice objects read from
        /// JSON, wrapped in a MultipleChoice with the information choice first and the reference
        /// choice second, behind an intro message. Six resources are read per call.
        /// </summary>
        public List<Memo> GetParcoursMemos()
        {
            // Syndrome du canal carpien
            var carpalReferenceJson = ExtractRessourceData("ZalbeVel.Core.Data.pds_SccRef.json");
            // The reference is read before the information but added after it; the list order, not
            // the read order, sets the choice order.
            var carpalReference = DeserializeJsonData<Choice>(carpalReferenceJson);
            var carpalInfoJson = ExtractRessourceData("ZalbeVel.Core.Data.pds_SccInfo.json");
            var carpalInfo = DeserializeJsonData<Choice>(carpalInfoJson);

            var carpalChoices = new MultipleChoice() { Title = "Syndrome du Canal Carpien", Choices = new List<Choice>() };
            carpalChoices.Choices.Add(carpalInfo);
            carpalChoices.Choices.Add(carpalReference);
            var carpalIntro = new MessageContent()
            {
                Description = "Ce référentiel de parcours de soins s'applique aux cas les plus courants de syndrome du canal carpien (SCC). Certaines situations complexes (avec comorbidités comme le diabète...) nécessitent un parcours de soins individualisé avec, éventuellement, le recours à des spécialités médicales et chirurgicales différentes.\n\n**A tous les stades du parcours, il convient d'éviter les gestes et postures favorisant le SCC.**",
                ButtonText = "Commencer",
                NextContent = carpalChoices
            };
            var carpalMemo = new Memo() { Name = "Syndrome du canal carpien", ShortName = "Syndrome du canal carpien", Content = carpalIntro };

            // Lithiase biliaire
            var gallstoneReferenceJson = ExtractRessourceData("ZalbeVel.Core.Data.pds_LitBilRef.json");
            var gallstoneReference = DeserializeJsonData<Choice>(gallstoneReferenceJson);
            var gallstoneInfoJson = ExtractRessourceData("ZalbeVel.Core.Data.pds_LitBilInfo.json");
            var gallstoneInfo = DeserializeJsonData<Choice>(gallstoneInfoJson);

            // The only pathway choice list with a Description, set next to its title.
            var gallstoneChoices = new MultipleChoice()
            {
                Title = "Lithiase biliaire :",
                Description = "En cas de découverte fortuite de calculs biliaires lors d'un acte d'imagerie et en l'absence de douleur biliaire l'abstention thérapeutique est recommandée",
                Choices = new List<Choice>() { gallstoneInfo, gallstoneReference }
            };
            var gallstoneIntro = new MessageContent()
            {
                Description = "La pathologie lithiasique biliaire touche 10 à 15% des personnes âgées de 20 à 60 ans et sa prévalence augmente avec l’âge, le genre féminin et l’hérédité",
                NextContent = gallstoneChoices,
                ButtonText = "Commencer"
            };
            var gallstoneMemo = new Memo() { Name = "Lithiase biliaire", Content = gallstoneIntro, ShortName = "Lithiase biliaire" };

            // Nodule thyroïdien
            var noduleReferenceJson = ExtractRessourceData("ZalbeVel.Core.Data.pds_NodThyrRef.json");
            var noduleReference = DeserializeJsonData<Choice>(noduleReferenceJson);
            var noduleInfoJson = ExtractRessourceData("ZalbeVel.Core.Data.pds_NodThyrInfo.json");
            var noduleInfo = DeserializeJsonData<Choice>(noduleInfoJson);

            var noduleChoices = new MultipleChoice()
            {
                Title = "Traitement et suivi d'un nodule suspecté de malignité :",
                Choices = new List<Choice>() { noduleInfo, noduleReference }
            };
            var noduleIntro = new MessageContent()
            {
                Description = "Ce parcours de soins s'applique aux cas les plus courants de nodules thyroïdiens, hors femmes enceintes et enfants.\n\nCe document a été élaborée en collaboration avec les Sociétés Françaises d'Endocrinologie, d'Oto-Rhino-Laryngologie, l'Association Francophone de Chirurgie Endocrinienne, la Fédération de Chirurgie Viscérale et Digestive, les Sociétés Françaises de Radiologie et d'Anesthésie-Réanimation.\nAprès avis de la HAS.",
                NextContent = noduleChoices,
                ButtonText = "Commencer"
            };
            var noduleMemo = new Memo() { Name = "Nodule thyroïdien sans hyperthyroïdie", Content = noduleIntro, ShortName = "Nodule thyroïdien" };

            // Memo order is carpal tunnel, gallstones, thyroid nodule.
            return new List<Memo>() { carpalMemo, gallstoneMemo, noduleMemo };
        }
        #endregion

        #region Générique lecture des ressources Json
        /// <summary>
        /// Reads an embedded resource as text. The name must be the full manifest name, that is the
        /// assembly's default namespace plus folder plus file name, such as
        /// "ZalbeVel.Core.Data.cotation.json". An unknown name makes GetManifestResourceStream
        /// return null, and the StreamReader constructor then throws ArgumentNullException, so a
        /// renamed or unembedded file fails at the first call rather than yielding an empty memo.
        /// </summary>
        private string ExtractRessourceData(string ressourceName)
        {
            // GetType() gives the runtime type, so the lookup uses the assembly that defines the
            // object's actual class, and resource names are matched exactly.
            var jsonFile = GetType().GetTypeInfo().Assembly.GetManifestResourceStream(ressourceName);
            // json is always assigned before the return, because any failure in the read throws
            // out of the using block.
            string json = null;

            // Disposing the reader also closes the resource stream it wraps, so no stream stays
            // open after the read.
            using (var streamReader = new StreamReader(jsonFile))
                json = streamReader.ReadToEnd();

            return json;
        }

        /// <summary>
        /// Builds new settings on every call. TypeNameHandling.Auto makes the serializer honour
        /// "$type" entries, so properties declared as a base type come back as the derived type the
        /// JSON names.
        /// </summary>
        private static T DeserializeJsonData<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Auto
            });
        }
        #endregion
    }
}
