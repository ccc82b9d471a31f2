/*
 * Serves the partial views that list, create, edit and delete dependency items, each linking a
 * start factor group to an end factor group, all through the UnitOfWork from the base controller.
 * Listing and creation are keyed by the start group id, while edit and delete look an item up by
 * its own id and eager-load both groups. Successful writes answer with a JSON object carrying a
 * success flag instead of a view. Failed validation re-renders the same partial with the posted
 * entity so its errors can be shown.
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

    public class DependencyItemController : BaseControllerWithUnitOfWork
    {
        #region Constructor

        public DependencyItemController()
        {
        }

        public DependencyItemController(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        /// <summary>
        /// Lists only items whose StartFactorGroupId equals factorGroupId, with both groups
        /// eager-loaded and rows sorted by the end group's name; the id also goes into ViewBag for
        /// the partial.
        /// </summary>
        public ActionResult Index(Guid factorGroupId)
        {
            ViewBag.FactorGroupId = factorGroupId;

            var entity = UnitOfWork.DependencyItemRepository.Get(current => current.StartFactorGroupId == factorGroupId)
                .Include(current => current.StartFactorGroup).Include(current => current.EndFactorGroup)
                .OrderBy(current => current.EndFactorGroup.Name);

            return PartialView("_Index", entity);
        }

        public ActionResult Create(Guid factorGroupId)
        {
            var model = new DependencyItem();
            // Pre-links the new item to its start group so the create form posts the id back;
            // nothing is stored until the POST.
            model.StartFactorGroupId = factorGroupId;

            return PartialView("_Create", model);
        }


        /// <summary>
        /// Bind limits binding to the four listed fields, so Id, IsActive and CreationDate keep
        /// whatever a new DependencyItem sets by default.
        /// </summary>
        [HttpPost]
        public ActionResult Create(
            [Bind(Include = "StartFactorGroupId,EndFactorGroupId,Matrix,Description")] DependencyItem entity)
        {
            if (!ModelState.IsValid)
                return PartialView("_Create", entity);

            // Insert only stages the item and Save commits it; invalid input never reaches this
            // point.
            UnitOfWork.DependencyItemRepository.Insert(entity);
            UnitOfWork.Save();

            return Json(new {success = true});
        }

        public ActionResult Edit(Guid id)
        {
            ActionResult actionResult;
            // Handled exceptions fall back to View(), the default view for this action rather than
            // the _Edit partial; only the general catch records messages in ModelState.
            try
            {
                // FirstOrDefault yields null for an unknown id, and that null becomes the
                // partial's model.
                var entity =
                    UnitOfWork.DependencyItemRepository.Get(current => current.Id == id)
                        .Include(current => current.StartFactorGroup).Include(current => current.EndFactorGroup)
                        .FirstOrDefault();

                actionResult =  PartialView("_Edit", entity);
            }
            catch (ArgumentNullException exception)
            {
                actionResult = View();
            }
            catch (ConfigurationErrorsException cex)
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
        /// Unlike create, binding includes Id, IsActive and CreationDate, so the edit form must
        /// post them back for Update to keep them.
        /// </summary>
        [HttpPost]
        public ActionResult Edit([Bind(Include = "Id,IsActive,CreationDate,StartFactorGroupId,EndFactorGroupId,Matrix,Description")] DependencyItem entity)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    UnitOfWork.DependencyItemRepository.Update(entity);
                    UnitOfWork.Save();

                    return Json(new {success = true});
                }
            }
            catch (ArgumentNullException aex)
            {
            }
            catch (ArgumentException aex)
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

            // Reached when validation fails or any caught exception occurs, showing the posted
            // values again in the edit partial.
            return PartialView("_Edit", entity);
        }

        public ActionResult Delete(Guid id)
        {
            var model =
                UnitOfWork.DependencyItemRepository.Get(current => current.Id == id)
                    .Include(current => current.StartFactorGroup)
                    .Include(current => current.EndFactorGroup)
                    .FirstOrDefault();

            return PartialView("_Delete", model);
        }

        /// <summary>
        /// Only model.Id is read, so the posted form needs nothing more than the id.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(DependencyItem model)
        {
            try
            {
                UnitOfWork.DependencyItemRepository.DeleteById(model.Id);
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
    }
}
