/*
 * Data item for one carousel entry, filled from JSON by FillCarouselItems.
 */
namespace FENRELIA.Models
{
    public class CarouselItems
    {
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        public string UrlOrLink { get; set; }
        public string Position { get; set; }
    }
}
