/*
 * Manages DecisionMaking records through list, create, edit and delete actions backed by the
 * shared unit of work, and runs the fuzzy hybrid ranking for one record. RunFtHybrid reads each
 * factor group's dependency items. A group's dependency on itself is parsed from semicolon and
 * newline text into a square fuzzy matrix and passed through Dematel to give the group's inner
 * dependency matrix. A dependency on another group becomes one upper-triangular comparison matrix
 * for each factor item of that group. Every comparison matrix is then solved by
 * FuzzyPreferenceProgram, and only after all are solved are the groups handed to Anp, whose
 * rankings are stored as a new Result and shown in the result details view.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Configuration;
using System.Web.Mvc;
using Dal;
using Models;
using Models.DecisionMethods;
using Models.FuzzyNumbers;
using PagedList;
using Presentation.MvcWeb.Infrastructure;

namespace Presentation.MvcWeb.Controllers
{
    public class DecisionMakingController : BaseControllerWithUnitOfWork
    {
        public DecisionMakingController()
            : base()
        {
        }

        public DecisionMakingController(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public ActionResult Index(string currentFilter, string searchString, int? page)
        {
            try
            {
                // Set before the query, so the view still gets the search text when loading fails.
                ViewBag.CurrentFilter = searchString;
                // AsEnumerable makes the sorting and filtering below run in memory, and none of it
                // runs until ToPagedList enumerates the sequence inside this try.
                IEnumerable<DecisionMaking> decisionMakings = UnitOfWork.DecisionMakingRepository.Get().AsEnumerable();
                decisionMakings = decisionMakings.OrderByDescending(current => current.Name).AsEnumerable();
                if (!string.IsNullOrEmpty(searchString))
                {
                    // Case-sensitive substring match; a null Name is treated as empty, so records
                    // without a name never match a non-empty search.
                    decisionMakings = decisionMakings.Where(s => (s.Name ?? string.Empty).Contains(searchString));
                }
                // Convert.ToInt32 turns a missing setting (null) into 0, and non-numeric text
                // throws FormatException, which falls to the general catch below.
                int pageSize = Convert.ToInt32(WebConfigurationManager.AppSettings["PageSize"]);
                // A missing or zero setting therefore shows one record per page.
                pageSize = pageSize == 0 ? 1 : pageSize;
                // No page parameter means the first page; with 25 records and a page size of 10,
                // page 3 shows records 21 to 25.
                int pageNumber = (page ?? 1);
                
                return View(decisionMakings.ToPagedList(pageNumber, pageSize));
                
            }
            catch (ArgumentNullException)
            {
                //nothing to do
            }
            catch (ArgumentException)
            {
                //nothing to do
            }
            catch (System.Configuration.ConfigurationErrorsException)
            {
                //nothing to do
            }
            catch (NotImplementedException)
            {
                //nothing to do
            }
            catch (Exception exception)
            {
                ModelState.AddModelError("", exception.Message);
                ModelState.AddModelError("", "Error has been occured in member index");
            }
            // Reached only after a caught exception, and the view then gets no model.
            return View();
        }

        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Create([Bind(Include = "Name")] DecisionMaking entity)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    UnitOfWork.DecisionMakingRepository.Insert(entity);
                    UnitOfWork.Save();
                    return RedirectToAction("Index");
                }
            }
            catch (ArgumentNullException)
            {
                //nothing to do
            }
            catch (ArgumentException)
            {
                //nothing to do
            }
            catch (NotImplementedException)
            {
                //nothing to do
            }
            catch (Exception exception)
            {
                ModelState.AddModelError("", exception.Message);
                ModelState.AddModelError("", "Error has been occured in DecisionMaking creation");
            }
            // Reached on invalid input or a caught exception; the view is returned without the
            // posted entity, so the form comes back empty.
            return View();

        }

        public ActionResult Edit(Guid id)
        {
            try
            {
                var entity = UnitOfWork.DecisionMakingRepository.GetById(id);
                return View(entity);
            }
            catch (ArgumentNullException)
            {
                //nothing to do
            }
            catch (ArgumentException)
            {
                //nothing to do
            }
            catch (NotImplementedException)
            {
                //nothing to do
            }
            catch (Exception exception)
            {
                ModelState.AddModelError("", exception.Message);
                ModelState.AddModelError("", "Error has been occured in DecisionMaking edit");
            }
            return View();
        }

        [HttpPost]
        public ActionResult Edit([Bind(Include = "Name,Id")] DecisionMaking entity)
        {
            try
            {
                UnitOfWork.DecisionMakingRepository.Update(entity);
                UnitOfWork.Save();
                return RedirectToAction("Index");
            }
            catch (ArgumentNullException)
            {
                //nothing to do
            }
            catch (ArgumentException)
            {
                //nothing to do
            }
            catch (NotImplementedException)
            {
                //nothing to do
            }
            catch (Exception exception)
            {
                ModelState.AddModelError("", exception.Message);
                ModelState.AddModelError("", "Error has been occured in DecisionMaking edit");
            }
            return View();
        }

        public ActionResult Delete(Guid id)
        {
            // There is no try block here, so errors from GetById reach the caller.
            var entity = UnitOfWork.DecisionMakingRepository.GetById(id);
            return View(entity);
        }

        [HttpPost]
        public ActionResult Delete(DecisionMaking entity)
        {
            try
            {
                UnitOfWork.DecisionMakingRepository.Delete(entity);
                UnitOfWork.Save();
                return RedirectToAction("Index");
            }
            catch (Exception exception)
            {
                ModelState.AddModelError("", exception.Message);
                ModelState.AddModelError("", "Error has been occured in DecisionMaking delete");
            }
            return View();
        }


        /// <summary>
        /// Expects id to name an existing record reachable through MpmRepository, and an
        /// AlgorithmType named "Type-1 Fuzzy Hybrid" to exist. Nothing here catches exceptions, so
        /// parse or solver errors reach the caller and nothing is saved.
        /// </summary>
        public ActionResult RunFtHybrid(Guid id)
        {
            var oDecisionMaking = UnitOfWork.MpmRepository.Get(current => current.Id == id).Include(current => current.FactorGroups).Include(current=>current.CriteriumItems).FirstOrDefault();
            // The groups are held in one list, so the matrices attached below stay on the same
            // objects that Anp later reads.
            var oFactorGroups = UnitOfWork.FactorGroupRepository.Get(current => current.DecisionMakingId == oDecisionMaking.Id).Include(current => current.DependencyItems).ToList();
            foreach (var factorGroup in oFactorGroups)
            {
                // Only items starting at this group are read; the end group decides whether the
                // item is an inner or an outer dependency.
                var dependencyItems = UnitOfWork.DependencyItemRepository.Get(current => current.StartFactorGroupId == factorGroup.Id).ToList();
                foreach (var oDependencyItem in dependencyItems)
                {
                    // The group depends on itself; if several such items exist, the last one's
                    // matrix is the one kept.
                    if (oDependencyItem.StartFactorGroupId == oDependencyItem.EndFactorGroupId)
                    {
                        var oIntraReciprocalDependencyMatrix = GetDirectRelationMatrix(oDependencyItem);
                        var oDematel = new Dematel(oIntraReciprocalDependencyMatrix);
                        // The Dematel steps are called in this order, and InnerDependenceMatrix is
                        // read only after the last builder has run.
                        oDematel.Normalize();
                        oDematel.FuzzyTotalRelationMatrixBuilder();
                        oDematel.InnerDependenceMatrixBuilder();
                        factorGroup.InnerDependencyMatrix = oDematel.InnerDependenceMatrix;
                    }
                    else
                    {
                        var oOuterDependencyItem = new OuterDependencyItem();
                        oOuterDependencyItem.FactorGroupName = oDependencyItem.EndFactorGroup.Name;
                        var oComparisonMatrixItems = new List<ComparisonMatrixItem>();
                        // A comparison matrix is required for every factor item of the target
                        // group.
                        var oEndFactorItems = UnitOfWork.FactorItemRepository.Get(current => current.FactorGroupId == oDependencyItem.EndFactorGroup.Id).ToList();
                        for (int i = 0; i < oEndFactorItems.Count; i++)
                        {
                            var comparisonMatrixItem = new ComparisonMatrixItem();
                            // Matches on ComparisonFactorId; if there are duplicates, only the
                            // first match is used.
                            var oDependencyFactorItem = factorGroup.DependencyFactorItems.Where(current => current.ComparisonFactorId == oEndFactorItems[i].Id).FirstOrDefault();
                            if (oDependencyFactorItem == null)
                            {
                                // A missing comparison aborts the whole run before the single Save
                                // at the end, so no partial result is stored.
                                throw new Exception("The Factor Item " + oEndFactorItems[i].Name + "Must have outer dependecy matrix, but it does not have");
                            }
                            var oOuterDependencyComparisonMatrix = GetOuterDependencyComparisonMatrix(oDependencyFactorItem);
                            comparisonMatrixItem.ComparisonMatrix = oOuterDependencyComparisonMatrix;
                            comparisonMatrixItem.Name = oDependencyFactorItem.ComparisonFactor.Name;
                            oComparisonMatrixItems.Add(comparisonMatrixItem);
                        }
                        oOuterDependencyItem.ComparisonMatrixItems = oComparisonMatrixItems;
                        factorGroup.OuterDependencyItems.Add(oOuterDependencyItem);

                    }
                }
            }
            // This second pass runs only after every group's outer items exist. Each fuzzy
            // comparison matrix is solved, and its weight vector W is stored as the item's
            // priority vector.
            foreach (var oFactorGroup in oFactorGroups)
            {
                foreach (var outerDependencyItem in oFactorGroup.OuterDependencyItems)
                {
                    foreach (var comparisonMatrixItem in outerDependencyItem.ComparisonMatrixItems)
                    {
                        var fpp = new FuzzyPreferenceProgram(comparisonMatrixItem.ComparisonMatrix);
                        fpp.NonLinearSolver();
                        comparisonMatrixItem.PriorityVector = fpp.W;
                    }
                    
                }
            }
            // Anp receives the groups with their inner dependency matrices and priority vectors
            // already set.
            var oAnp = new Anp(oFactorGroups);

            oAnp.LimitFromSuperMatrix();
            var oResult = new Result();
            oResult.AlgorithmTypeId = UnitOfWork.AlgorithmTypeRepository.Get(current => current.Name == "Type-1 Fuzzy Hybrid").FirstOrDefault().Id;
            oResult.MpmId = oDecisionMaking.Id;
            oResult.RankingItems = oAnp.GetRankings().ToList();
            // The result and its rankings are written by the single Save below.
            UnitOfWork.ResultRepository.Insert(oResult);
            UnitOfWork.Save();
            // Renders the result details view directly instead of redirecting.
            return View("~/Views/Result/Details.cshtml", oResult);
        }

        /// <summary>
        /// Builds an n by n array, where n is the number of factor items in the start group, and
        /// fills only the strict upper triangle from ComparisonMatrix. Line i holds the cells for
        /// columns i+1 to n-1, separated by ';'. For n = 3, "a;b\nc" sets [0][1]=a, [0][2]=b and
        /// [1][2]=c, while the diagonal, the lower triangle and the whole last row stay null.
        /// </summary>
        private Triangular[][] GetOuterDependencyComparisonMatrix(DependencyFactorItem oDependencyFactorItem)
        {
            var clusterItemCount = UnitOfWork.FactorItemRepository.Get(current=>current.FactorGroupId == oDependencyFactorItem.StartFactorGroupId).Count();
            var outerDependencyComparisonMatrix = new Triangular[clusterItemCount][];
            // The text is split on '\n' only, so a '\r' from Windows line endings stays at the end
            // of each line's last cell.
            var reciprocalMatrix = oDependencyFactorItem.ComparisonMatrix.Split('\n');
            // At least n-1 lines are needed and extra lines are ignored; a line with too few cells
            // throws IndexOutOfRangeException at cells[ind].
            if ((reciprocalMatrix.Length < clusterItemCount - 1))
                throw new Exception("Input reciprocal  outer dependency matrix dimension does not match with cluster items");
            for (int i = 0; i < clusterItemCount - 1; i++)
            {
                var cells = reciprocalMatrix[i].Split(';');
                outerDependencyComparisonMatrix[i] = new Triangular[clusterItemCount];
                for (int j = i + 1; j < clusterItemCount; j++)
                {
                    // ind maps column j to its position in the row's cell list, which starts just
                    // after the diagonal; for i = 0 and j = 2, ind is 1.
                    int ind = j - i - 1;
                    outerDependencyComparisonMatrix[i][j] = new Triangular(cells[ind]);
                }

            }
            return outerDependencyComparisonMatrix;
        }

        /// <summary>
        /// Parses Matrix into a full n by n fuzzy matrix for the start group's n factor items,
        /// where line i split on ';' gives row i. For n = 2, "a;b\nc;d" gives rows [a,b] and [c,d].
        /// </summary>
        private Triangular[][] GetDirectRelationMatrix(DependencyItem dependencyItem)
        {
            var clusterItemCount = UnitOfWork.FactorItemRepository.Get(current => current.FactorGroupId == dependencyItem.StartFactorGroupId).Count();
            var intraReciprocalDependencyMatrix = new Triangular[clusterItemCount][];
            var reciprocalMatrix = dependencyItem.Matrix.Split('\n');
            // Needs at least n lines, each with at least n cells. Extra lines and cells are
            // ignored, and too few cells throws IndexOutOfRangeException.
            if ((reciprocalMatrix.Length < clusterItemCount))
                throw new Exception("The input direct relation matrix dimesion does not match the number of factor items in the cluster");
            for (int i = 0; i < clusterItemCount; i++)
            {
                var cells = reciprocalMatrix[i].Split(';');
                intraReciprocalDependencyMatrix[i] = new Triangular[clusterItemCount];
                for (int j = 0; j < clusterItemCount; j++)
                {
                    intraReciprocalDependencyMatrix[i][j] = new Triangular(cells[j]);
                }

            }
            return intraReciprocalDependencyMatrix;
        }
    }
}
