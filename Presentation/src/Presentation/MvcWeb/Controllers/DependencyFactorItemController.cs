/*
 * Serves listing, create, edit and delete for DependencyFactorItem records as partial views,
 * scoped to one start factor group. Successful posts are answered with a JSON Success flag instead
 * of a redirect. Each item ties a start factor group to one comparison factor and carries the
 * ComparisonMatrix text that DecisionMakingController parses as an upper-triangle fuzzy comparison
 * matrix during the hybrid run.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using Dal;
using Microsoft.AspNet.Identity;
using Models;
using Presentation.MvcWeb.Infrastructure;

namespace Presentation.MvcWeb.Controllers
{
    public class DependencyFactorItemController : BaseControllerWithUnitOfWork
    {
        public DependencyFactorItemController()
            : base()
        {
        }

        public DependencyFactorItemController(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public ActionResult Index(Guid factorGroupId)
        {
            ViewBag.FactorGroupId = factorGroupId;
            // Eager-loads the start group, the comparison factor and the factor's CriteriumItem
            // for the partial.
            return PartialView("_Index", UnitOfWork.DependencyFactorItemRepository.Get(current => current.StartFactorGroupId == factorGroupId).Include(current=>current.StartFactorGroup).Include(current=>current.ComparisonFactor).Include(current=>current.ComparisonFactor.CriteriumItem));
        }

        public ActionResult Create(Guid factorGroupId)
        {
            var entity = new DependencyFactorItem();
            // Preset so the create form posts the group back; StartFactorGroupId is in the Bind
            // list of the post action.
            entity.StartFactorGroupId = factorGroupId;
            return PartialView("_Create", entity);
        }

        [HttpPost]
        public ActionResult Create([Bind(Include = "StartFactorGroupId,ComparisonFactorId,ComparisonMatrix,Description")] DependencyFactorItem entity)
        {
            // Invalid input re-renders the partial with the posted values and validation messages.
            // There is no try block, so save errors reach the caller.
            if (ModelState.IsValid)
            {
                UnitOfWork.DependencyFactorItemRepository.Insert(entity);
                UnitOfWork.Save();
                return Json(new
                {
                    Success = true
                });
            }
            return PartialView("_Create", entity);
        }

        public ActionResult Edit(Guid id)
        {
            try
            {
                // FirstOrDefault gives null for an unknown id, and the partial is then rendered
                // with no model.
                var entity = UnitOfWork.DependencyFactorItemRepository.Get(current => current.Id == id)
                    .Include(current => current.StartFactorGroup).Include(current => current.ComparisonFactor)
                    .Include(current=>current.ComparisonFactor.CriteriumItem).FirstOrDefault();

                return PartialView("_Edit", entity);
            }
            catch (ArgumentNullException)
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
                ModelState.AddModelError("", "Error has been occured in role edit");
            }
            // After a caught exception, a full view is returned rather than the partial.
            return View();
        }

        [HttpPost]
        public ActionResult Edit([Bind(Include = "Id,IsActive,CreationDate,StartFactorGroupId,ComparisonFactorId,ComparisonMatrix,Description")] DependencyFactorItem entity)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    UnitOfWork.DependencyFactorItemRepository.Update(entity);
                    UnitOfWork.Save();
                    return Json(new
                    {
                        Success = true
                    }, JsonRequestBehavior.AllowGet);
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
                ModelState.AddModelError("", "Error has been occured in role edit");
            }
            // Invalid input or a caught exception re-renders the edit partial with the posted
            // entity and any model errors.
            return PartialView("_Edit", entity);
        }

        public ActionResult Delete(Guid id)
        {
            var entity = UnitOfWork.DependencyFactorItemRepository.Get(current => current.Id == id).Include(current => current.StartFactorGroup).Include(current => current.ComparisonFactor)
                    .Include(current => current.ComparisonFactor.CriteriumItem).FirstOrDefault();
            return PartialView("_Delete", entity);
        }

        [HttpPost]
        public ActionResult Delete(DependencyFactorItem model)
        {
            try
            {
                // Only the Id of the posted model is used.
                UnitOfWork.DependencyFactorItemRepository.DeleteById(model.Id);
                UnitOfWork.Save();
                return Json(new
                {
                    Success = true
                });
            }
            catch (Exception exception)
            {
                ModelState.AddModelError("", exception.Message);
                ModelState.AddModelError("", "Error has been occured in role delete");
            }
            // The client sees only Success false; the messages added to ModelState are not part of
            // this JSON.
            return Json(new
            {
                Success = false
            });
        }
    }
}
