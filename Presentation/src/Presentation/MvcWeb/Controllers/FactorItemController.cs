/*
 * Serves partial views for the factor items of one factor group, each item pointing to a criterium
 * item, through the UnitOfWork from the base controller. Listing and creation are keyed by the
 * factor group id, edit and delete work on the item's own id, and successful writes answer with a
 * JSON success flag instead of a view. An autocomplete endpoint finds factor items whose criterium
 * item name contains a search term.
 */
namespace Presentation.MvcWeb.Controllers
{
    using System;
    using System.Configuration;
    using System.Data.Entity;
    using System.Linq;
    using System.Web.Mvc;

    using Dal;

    using Models;

    using Presentation.MvcWeb.Infrastructure;

    public class FactorItemController : BaseControllerWithUnitOfWork
    {
        #region Constructor

        public FactorItemController()
        {
        }

        public FactorItemController(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        public ActionResult Index(Guid factorGroupId)
        {
            // The group id goes into ViewBag for the partial; items are limited to this group,
            // eager-load their criterium item and are sorted by its name.
            ViewBag.FactorGroupId = factorGroupId;

            var entity =
                UnitOfWork.FactorItemRepository.Get(current => current.FactorGroupId == factorGroupId)
                    .Include(current => current.CriteriumItem)
                    .OrderBy(current => current.CriteriumItem.Name);

            return PartialView("_Index", entity);
        }

        public ActionResult Create(Guid factorGroupId)
        {
            var model = new FactorItem();
            // Pre-links the new item to its group; nothing is stored until the POST.
            model.FactorGroupId = factorGroupId;

            return PartialView("_Create", model);
        }


        /// <summary>
        /// Only FactorGroupId and CriteriumItemId are bound, so a new item is just a pairing of
        /// group and criterium item.
        /// </summary>
        [HttpPost]
        public ActionResult Create(
            [Bind(Include = "FactorGroupId,CriteriumItemId")] FactorItem entity)
        {
            if (!ModelState.IsValid)
                return PartialView("_Create", entity);

            // Insert stages the item and Save commits it; invalid input instead re-renders the
            // create partial.
            UnitOfWork.FactorItemRepository.Insert(entity);
            UnitOfWork.Save();

            return Json(new {success = true});
        }

        public ActionResult Edit(Guid id)
        {
            ActionResult actionResult;
            // Handled exceptions fall back to View(), the default view for this action rather than
            // the _Edit partial; only the general catch adds messages to ModelState.
            try
            {
                // Both related entities are eager-loaded for the edit partial; an unknown id gives
                // a null model.
                var entity =
                    UnitOfWork.FactorItemRepository.Get(current => current.Id == id)
                        .Include(current => current.CriteriumItem)
                        .Include(current => current.FactorGroup)
                        .FirstOrDefault();

                actionResult = PartialView("_Edit", entity);
            }
            catch (ArgumentNullException exception)
            {
                actionResult = View();
            }
            catch (ConfigurationErrorsException exception)
            {
                actionResult = View();
            }
            catch (NotImplementedException notImpl)
            {
                actionResult = View();
            }
            catch (Exception e)
            {
                ModelState.AddModelError(string.Empty, e.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in role edit");
                actionResult = View();
            }

            return actionResult;
        }

        /// <summary>
        /// Id, IsActive and CreationDate are bound too, so the edit form must post them back for
        /// Update to keep them.
        /// </summary>
        [HttpPost]
        public ActionResult Edit(
            [Bind(Include = "Id,IsActive,CreationDate,FactorGroupId,CriteriumItemId")] FactorItem entity)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    UnitOfWork.FactorItemRepository.Update(entity);
                    UnitOfWork.Save();

                    return Json(new {success = true});
                }
            }
            catch (ArgumentNullException aex)
            {
            }
            catch (ArgumentException arx)
            {
            }
            catch (NotImplementedException notImpl)
            {
            }
            catch (Exception e)
            {
                ModelState.AddModelError(string.Empty, e.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in role edit");
            }

            // Reached on failed validation or any caught exception, showing the posted values
            // again.
            return PartialView("_Edit", entity);
        }

        public ActionResult Delete(Guid id)
        {
            var model =
                UnitOfWork.FactorItemRepository.Get(current => current.Id == id)
                    .Include(current => current.CriteriumItem)
                    .FirstOrDefault();

            return PartialView("_Delete", model);
        }

        [HttpPost]
        public ActionResult Delete(FactorItem model)
        {
            try
            {
                // Deletion needs only the posted Id.
                UnitOfWork.FactorItemRepository.DeleteById(model.Id);
                UnitOfWork.Save();
                return Json(new {success = true});
            }
            catch (Exception exception)
            {
                ModelState.AddModelError(string.Empty, exception.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in role delete");
            }

            // Reached only after a failure; the client receives just the false flag.
            return Json(new {success = false});
        }

        public JsonResult GetFactorItemsForAutocomplete(string term)
        {
            // A null or empty term skips the query and yields no results; otherwise all factor
            // items are searched by the name of their criterium item, which the Include loads for
            // the labels below.
            var result = string.IsNullOrEmpty(term)
                ? null
                : UnitOfWork.FactorItemRepository.Get()
                    .Include(current => current.CriteriumItem)
                    .Where(current => current.CriteriumItem.Name.Contains(term))
                    .ToArray();

            // Label, value and id come from the criterium item name, the id joining it with the
            // item's Guid such as "Price_" followed by the Id; AllowGet permits the GET request.
            return Json((result ?? new FactorItem[0]).Select(matching => new
            {
                label = matching.CriteriumItem.Name,
                value = matching.CriteriumItem.Name,
                id = $"{matching.CriteriumItem.Name}_{matching.Id}",
                guidId = matching.Id,
                valueresult = matching.Name
            }), JsonRequestBehavior.AllowGet);
        }
    }
}
