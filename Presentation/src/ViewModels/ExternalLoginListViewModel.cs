/*
 * Holds a single ReturnUrl string for the view that uses it.
 */
namespace ViewModels
{
    public class ExternalLoginListViewModel
    {
        public string ReturnUrl { get; set; }
    }
}
