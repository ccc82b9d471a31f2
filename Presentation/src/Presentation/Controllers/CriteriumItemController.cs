/*
 * Lists, creates, edits and deletes CriteriumItem records through the inherited unit of work, each
 * optionally carrying one uploaded image. Data holds only the stored file name; the GET actions
 * turn it into a "/UploadedFiles/CriteriumItem/" path or the configured default image for display,
 * and Edit POST turns it back. Uploads are accepted only when IsImageFile judges the name an
 * image, and are saved as "<Id>_<name>" in that folder. Successful writes redirect to Index
 * filtered by the item's DecisionMakingId.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Presentation.MvcWeb.Infrastructure;
using Models;
using PagedList;

namespace Presentation.Controllers
{
    public class CriteriumItemController : BaseControllerWithUnitOfWork
    {
        public ActionResult Index(string currentFilter, string searchString, int? page, Guid? parentId)
        {
            try
            {
                ViewBag.CurrentFilter = searchString;

                IEnumerable<CriteriumItem> entities = null;

                // With parentId the list holds only that parent's items, and ViewBag.parentId
                // carries it so the view can link back to the same parent.
                if (parentId.HasValue)
                {
                    entities = UnitOfWork.CriteriumItemRepository.Get(current => current.DecisionMakingId == parentId.Value)
                          .OrderBy(current => current.Name)
                          .AsEnumerable();
                    ViewBag.parentId = parentId.Value;
                }
                else
                {
                    entities = UnitOfWork.CriteriumItemRepository.Get()
                                .OrderBy(current => current.Name).AsEnumerable();
                }

                if (!String.IsNullOrEmpty(searchString))
                {
                    // The name filter is case-sensitive and applies after ordering, so matches
                    // stay sorted by Name.
                    entities = entities.Where(current => current.Name.Contains(searchString));
                }

                // Rewrites Data on the loaded objects into a display path, e.g. "abc_photo.png"
                // becomes "/UploadedFiles/CriteriumItem/abc_photo.png", and null becomes the
                // CriteriumItemDefaultImage setting.
                entities.ToList().ForEach(current => current.Data = current.Data != null ? "/UploadedFiles/CriteriumItem/" + current.Data : WebConfigurationManager.AppSettings["CriteriumItemDefaultImage"]);
                entities = entities.AsEnumerable();

                var pageSize = Convert.ToInt32(WebConfigurationManager.AppSettings["PageSize"]);
                // A missing PageSize setting converts to 0 and becomes 1 here; a non-numeric one
                // throws FormatException, which the general catch reports.
                pageSize = pageSize == 0 ? 1 : pageSize;
                var pageNumber = (page ?? 1);
                return View(entities.ToPagedList(pageNumber, pageSize));
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (ConfigurationErrorsException)
            {

            }
            catch (NotImplementedException)
            {

            }
            catch (Exception exception)
            {
                ModelState.AddModelError(string.Empty, exception.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in post index");
            }
            return View();
        }

        [HttpGet]

        public ActionResult Create(Guid parentId)
        {
            // Pre-links the new item to its parent so the form posts back with DecisionMakingId
            // set.
            CriteriumItem entity = new CriteriumItem() {DecisionMakingId = parentId};
            
            return View(entity);
        }

        [HttpPost]
        public ActionResult Create(CriteriumItem entity, HttpPostedFileBase uploadedData)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // Creates the upload folder if it does not exist, so the SaveAs below has a
                    // target; an existing folder is left unchanged.
                    Directory.CreateDirectory(Server.MapPath("/UploadedFiles/CriteriumItem"));

                    if (uploadedData != null)
                    {
                        if (!IsImageFile(uploadedData.FileName))
                        {
                            ModelState.AddModelError(string.Empty, "Uploaded file must be an image.");
                            return View(entity);
                        }

                        // GetFileName drops any client-side directory, e.g. "C:\pics\photo.png"
                        // becomes "<Id>_photo.png".
                        string file = entity.Id.ToString() + "_" + Path.GetFileName(uploadedData.FileName);
                        // Only the bare name is stored; the folder is added again when the item is
                        // shown.
                        entity.Data = file;
                        file = Path.Combine(Server.MapPath("/UploadedFiles/CriteriumItem"), file);
                        uploadedData.SaveAs(file);

                    }

                    ViewBag.FileStatus = "File uploaded succesfully.";

                    // New items are always saved active.
                    entity.IsActive = true;

                    UnitOfWork.CriteriumItemRepository.Insert(entity);
                    UnitOfWork.Save();

                    return RedirectToAction("Index", new { parentId = entity.DecisionMakingId });
                }
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (NotImplementedException)
            {

            }
            catch (Exception exception)
            {
                ModelState.AddModelError(string.Empty, exception.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in CriteriumItem creation");
            }
            // Reached when validation fails or an exception is caught, re-showing the form with
            // the posted values and any model errors.
            return View(entity);
        }

        public ActionResult Edit(Guid id)
        {
            try
            {
                var entity = UnitOfWork.CriteriumItemRepository.GetById(id);

                // Data is turned into a display path here, and Edit POST relies on that form to
                // strip it back.
                entity.Data = entity.Data != null ? "/UploadedFiles/CriteriumItem/" + entity.Data : WebConfigurationManager.AppSettings["CriteriumItemDefaultImage"];

                return View(entity);
            }
            catch (ArgumentNullException)
            {
            }
            catch (ConfigurationErrorsException)
            {

            }
            catch (NotImplementedException)
            {

            }
            catch (Exception exception)
            {
                ModelState.AddModelError(string.Empty, exception.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in CriteriumItem edit");
            }
            // On a caught exception the "Index" view is shown with no model.
            return View("Index");
        }

        [HttpPost]
        public ActionResult Edit(CriteriumItem entity, HttpPostedFileBase uploadedData)
        {
            try
            {
                if (uploadedData != null)
                {
                    if (!IsImageFile(uploadedData.FileName))
                    {
                        ModelState.AddModelError(string.Empty, "Uploaded file must be an image.");
                        return View(entity);
                    }

                    // The new upload replaces Data, and the previous file is left in the folder.
                    string file = entity.Id.ToString() + "_" + Path.GetFileName(uploadedData.FileName);
                    entity.Data = file;
                    file = Path.Combine(Server.MapPath("/UploadedFiles/CriteriumItem"), file);
                    uploadedData.SaveAs(file);

                }
                else
                {
                    // Without an upload Data arrives as the display path from Edit GET, so only
                    // its file name is compared with the default image's file name.
                    var filename = Path.GetFileName(entity.Data);
                    var defaultFileName = Path.GetFileName(WebConfigurationManager.AppSettings["CriteriumItemDefaultImage"]);
                    if (string.Equals(defaultFileName, filename))
                    {
                        // Matching the default image means no file was ever stored, so Data
                        // returns to null instead of saving the default's name.
                        entity.Data = null;
                    }
                    else
                    {
                        // "/UploadedFiles/CriteriumItem/abc_photo.png" is stored back as
                        // "abc_photo.png".
                        entity.Data = Path.GetFileName(entity.Data);
                    }
                }

                UnitOfWork.CriteriumItemRepository.Update(entity);
                UnitOfWork.Save();

                return RedirectToAction("Index", new { parentId = entity.DecisionMakingId });
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (NotImplementedException)
            {

            }
            catch (Exception exception)
            {
                ModelState.AddModelError(string.Empty, exception.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in CriteriumItem edit");
            }
            return View(entity);
        }

        public ActionResult Delete(Guid id)
        {
            var entity = UnitOfWork.CriteriumItemRepository.GetById(id);

            // Same display-path conversion as Index, for the confirmation view.
            entity.Data = entity.Data != null ? "/UploadedFiles/CriteriumItem/" + entity.Data : WebConfigurationManager.AppSettings["CriteriumItemDefaultImage"];
            return View(entity);
        }

        [HttpPost]
        public ActionResult Delete(CriteriumItem entity)
        {
            try
            {
                // Reloads the stored record by Id, so the delete and the redirect's
                // DecisionMakingId use its stored values rather than other posted fields.
                entity = UnitOfWork.CriteriumItemRepository.GetById(entity.Id);
                UnitOfWork.CriteriumItemRepository.Delete(entity);
                UnitOfWork.Save();

                return RedirectToAction("Index", new { parentId = entity.DecisionMakingId });
            }
            catch (Exception exception)
            {
                ModelState.AddModelError(string.Empty, exception.Message);
                ModelState.AddModelError(string.Empty, "Error has been occured in user edit");
            }
            return View(entity);
        }

        private static bool IsImageFile(string fileName)
        {
            var name = Path.GetFileName(fileName);
            // Judged by extension only: "photo.png" maps to "image/png" and passes, "notes.txt"
            // maps to "text/plain" and fails; an empty name fails before lookup.
            return !string.IsNullOrEmpty(name)
                && MimeMapping.GetMimeMapping(name).StartsWith("image/", StringComparison.OrdinalIgnoreCase);
        }

        public JsonResult GetCriteriumItemsForAutocomplete(string term)
        {
            // An empty or null term returns an empty array without querying.
            var entities = string.IsNullOrEmpty(term) ? new CriteriumItem[0] : UnitOfWork.CriteriumItemRepository.Get(current => current.Name.Contains(term)).ToArray();
            // Each match gives id, label, val and desc, the last three all the item's Name;
            // AllowGet permits answering GET requests.
            return Json(entities.Select(matching => new { id = matching.Id, label = matching.Name, val = string.Format("{0}", matching.Name), desc = string.Format("{0}", matching.Name) }), JsonRequestBehavior.AllowGet);
        }
    }
}
