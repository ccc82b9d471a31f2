/*
 * Sets each request's thread culture before the MVC action runs, and gives derived controllers one
 * lazily created unit of work that is disposed with the controller. The culture comes from the
 * "_culture" cookie, or else from whether the browser sent any languages, and
 * CultureHelper.GetImplementedCulture passes the final name. The UnitOfWork property creates the
 * instance on first use unless one was injected.
 */
using System.Globalization;
using System.Threading;
using System.Web.Mvc;
using Dal;
using Utility.Helpers;

namespace Presentation.MvcWeb.Infrastructure
{
    public class BaseController : Controller
    {
        protected override System.IAsyncResult BeginExecuteCore(System.AsyncCallback callback, object state)
        {
            string cultureName = null;
            var cultureCookie = Request.Cookies["_culture"];
            if (cultureCookie != null)
                cultureName = cultureCookie.Value;
            else
                cultureName = Request.UserLanguages != null && Request.UserLanguages.Length > 0
                    ? "fa-IR"
                    : null;
            cultureName = CultureHelper.GetImplementedCulture(cultureName);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureName);
            // The UI culture copies the formatting culture, so resources and number or date
            // formats follow the same name.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            return base.BeginExecuteCore(callback, state);
        }
    }

    public class BaseControllerWithUnitOfWork : BaseController
    {
        //Dependency injection
        private IUnitOfWork _unitOfWork;
        public BaseControllerWithUnitOfWork()
            : base()
        {

        }

        public BaseControllerWithUnitOfWork(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        protected virtual IUnitOfWork UnitOfWork
        {
            get
            {
                // Built on first access when the parameterless constructor was used, so
                // controllers never receive null here.
                if (_unitOfWork == null)
                {
                    _unitOfWork = new UnitOfWork();
                }

                return _unitOfWork;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_unitOfWork != null)
            {
                _unitOfWork.Dispose();
                // Clearing the field makes a second Dispose call skip the already disposed unit of
                // work.
                _unitOfWork = null;
            }
        }
    }
}
