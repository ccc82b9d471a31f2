/*
 * Manages factor groups that belong to a decision making record, using full views rather than
 * partials. The GET Create inserts and saves an almost empty group at once, so the POST Create
 * updates that stored row and then redirects to Edit, where the group's factor items are worked
 * on. Index filters by the parent decision making id, searches names in memory and pages the
 * result. Deleting a group first removes its factor items, dependency factor items and dependency
 * items, then the group, committing everything with one Save.
 */
namespace Presentation.MvcWeb.Controllers
{
    using System;
    using System.Data.Entity;
    using System.Linq;
    using System.Web.Configuration;
    using System.Web.Mvc;

    using Dal;

    using Models;

    using PagedList;

    using Presentation.MvcWeb.Infrastructure;

    public class FactorGroupController : BaseControllerWithUnitOfWork
    {
        #region Constructor

        public FactorGroupController()
        {
        }

        public FactorGroupController(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        // GET: FactorGroup
        public ActionResult Index(string currentFilter, string searchString, int? page, Guid parentId)
        {
            // ViewBag keeps the search text and parent id so the view can rebuild its paging and
            // links.
            ViewBag.CurrentFilter = searchString;
            ViewBag.DecisionMakingId = parentId;
            // AsEnumerable ends the database query here, so the name filter below runs in memory
            // over all groups of this parent, already sorted newest first.
            var entity =
                UnitOfWork.FactorGroupRepository.Get(current => current.DecisionMakingId == parentId).Include(
                    current => current.FactorItems.Select(factorItem => factorItem.CriteriumItem))
                    .OrderByDescending(current => current.CreationDate)
                    .AsEnumerable();

            if (!String.IsNullOrEmpty(searchString))
            {
                // A null Name becomes an empty string so Contains cannot throw; in memory this is
                // an ordinal, case-sensitive match, so "cost" does not find "Cost".
                entity = entity.Where(s => (s.Name ?? string.Empty).Contains(searchString));
            }

            // Page size comes from the PageSize app setting and a missing page means page 1, e.g.
            // page null with PageSize 10 shows the ten newest matching groups.
            int pageSize = Convert.ToInt32(WebConfigurationManager.AppSettings["PageSize"]);
            int pageNumber = (page ?? 1);

            return View(entity.ToPagedList(pageNumber, pageSize));
        }

        // GET: FactorGroup/Details/5
        public ActionResult Details(Guid id)
        {
            // Loads the group with its factor items and each item's criterium item; null if the id
            // is unknown.
            var entity =
                UnitOfWork.FactorGroupRepository.Get(current => current.Id == id).Include(current=>current.FactorItems).Include(
                    current => current.FactorItems.Select(factorItem => factorItem.CriteriumItem)).FirstOrDefault();

            return View(entity);
        }

        // GET: FactorGroup/Create
        public ActionResult Create(Guid? decisionMakingId)
        {
            FactorGroup factorGroup = null;

            // The group is saved right away with only its parent id set, so it already has a
            // stored row when the form is shown.
            if (decisionMakingId != null)
            {
                 factorGroup = new FactorGroup()
                {
                    DecisionMakingId = decisionMakingId.Value
                };

                UnitOfWork.FactorGroupRepository.Insert(factorGroup);
                UnitOfWork.Save();
                return View(factorGroup);
            }
            else
            {
                // Without a parent id no group is created and the action throws instead.
                throw new Exception("For Factor Group Creation at first need decision making id,which it is null!!!!!");
            }
        }

        // POST: FactorGroup/Create
        [HttpPost]
        public ActionResult Create(
            [Bind(Include = "Id,IsActive,CreationDate,Name,Description,DecisionMakingId")] FactorGroup entity)
        {
            // Because GET Create already stored the row, the posted form is applied with Update,
            // not Insert; Id is bound so it targets that row.
            try
            {
                if (ModelState.IsValid)
                {
                    UnitOfWork.FactorGroupRepository.Update(entity);
                    UnitOfWork.Save();
                    // After a valid save the user continues on Edit for the same group.
                    return RedirectToAction(nameof(Edit), new {id = entity.Id});
                }

                return View(entity);
            }
            catch (Exception exception)
            {
                // Any exception returns its message as plain content instead of a view.
                return Content(exception.Message);
            }
        }

        // GET: FactorGroup/Edit/5
        public ActionResult Edit(Guid id)
        {
            var entity =
                UnitOfWork.FactorGroupRepository.Get(current => current.Id == id).Include(
                    current => current.DecisionMaking).Include(
                        current => current.FactorItems.Select(factorItems => factorItems.CriteriumItem))
                    .FirstOrDefault();

            return View(entity);
        }

        // POST: FactorGroup/Edit/5
        [HttpPost]
        public ActionResult Edit([Bind(Include = "Id,IsActive,CreationDate,Name,Description,DecisionMakingId")] FactorGroup entity)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    UnitOfWork.FactorGroupRepository.Update(entity);
                    UnitOfWork.Save();
                    // Index requires a parent id, so the redirect passes DecisionMakingId back.
                    return RedirectToAction(nameof(Index), new { parentId = entity.DecisionMakingId});
                }

                return View(entity);
            }
            catch (Exception exception)
            {
                // The exception message goes into ModelState so the view can show it with the
                // posted values.
                ModelState.AddModelError("",exception.Message);
                return View(entity);
            }
        }

        // GET: FactorGroup/Delete/5
        public ActionResult Delete(Guid id)
        {
            var entity =
                UnitOfWork.FactorGroupRepository.Get(current => current.Id == id).Include(
                    current => current.DecisionMaking).Include(current => current.FactorItems).FirstOrDefault();

            return View(entity);
        }

        // POST: FactorGroup/Delete/5
        [HttpPost]
        public ActionResult Delete(FactorGroup entity)
        {
            try
            {
                // The posted entity only supplies the Id; the group is reloaded with its three
                // child collections so each child can be deleted explicitly.
                entity =
                    UnitOfWork.FactorGroupRepository.Get(current => current.Id == entity.Id)
                        .Include(current => current.FactorItems)
                        .Include(current => current.DependencyFactorItems)
                        .Include(current => current.DependencyItems)
                        .FirstOrDefault();

                if (entity.FactorItems != null)
                {
                    // Counting down keeps the indices still to visit valid if deleting an item
                    // also removes it from this list.
                    for (int i = entity.FactorItems.Count - 1; i >= 0; i--)
                    {
                        UnitOfWork.FactorItemRepository.Delete(entity.FactorItems[i]);
                    }
                }
                // ToList copies each collection first, so deletions cannot change the sequence
                // being enumerated.
                entity.DependencyFactorItems.ToList().ForEach(current =>
                {
                    UnitOfWork.DependencyFactorItemRepository.Delete(current);
                });
                entity.DependencyItems.ToList().ForEach((current) =>
                {
                    UnitOfWork.DependencyItemRepository.Delete(current);
                });


                UnitOfWork.FactorGroupRepository.Delete(entity);
                // One Save commits the child deletions and the group deletion together.
                UnitOfWork.Save();

                // The reloaded group still holds its DecisionMakingId after the save, which Index
                // needs as parentId.
                return RedirectToAction(nameof(Index), new { parentId = entity.DecisionMakingId });
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        public JsonResult GetFactorGroupsForAutocomplete(string term)
        {
            // The query runs even for an empty term; the check below then discards its result, so
            // an empty term always yields an empty list.
            var result =
               this.UnitOfWork.FactorGroupRepository.Get(current => current.Name.Contains(term))
                    .ToArray();

            if (String.IsNullOrEmpty(term))
            {
                result = null;
            }

            // Each match maps to label and value set to its name, an id joining name and Guid such
            // as "Cost_" followed by the Id, and the raw Guid; AllowGet lets the autocomplete call
            // this with GET.
            return Json((result ?? new FactorGroup[0]).Select(matching => new
            {
                label = matching.Name,
                value = matching.Name,
                id = $"{matching.Name}_{matching.Id}",
                guidId = matching.Id,
                valueresult = matching.Name
            }), JsonRequestBehavior.AllowGet);
        }
    }
}
