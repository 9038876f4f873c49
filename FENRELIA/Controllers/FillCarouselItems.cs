/*
 * Builds a CarouselViewModel from a JSON array of CarouselItems. The constructor serialises three
 * built-in sample items once, and GetCarouselItems falls back to that JSON when the caller passes
 * none.
 */
using Newtonsoft.Json;
using FENRELIA.Models;
using FENRELIA.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FENRELIA.Controllers
{
    public class FillCarouselItems
    {
        string json = string.Empty;
        public FillCarouselItems()
        {
            var testdata = new List<CarouselItems>()
            {
                new CarouselItems()
                {
                    ImageUrl = "http://content.example/users/sampleuser/folders/media/23c1dd13-333a-459e-9e23-c3784e7cb434/2016-06-02_1049.png",
                    Title = "Woodland Park Zoo",
                    UrlOrLink = "url:https://google.com"
                },
                new CarouselItems()
                {
                    ImageUrl = "http://content.example/users/sampleuser/folders/media/6b60d27e-c1ec-4fe6-bebe-7386d545bb62/2016-06-02_1051.png",
                    Title = "Cleveland Zoo",
                    UrlOrLink = "link:PAGINA DE ALGO"
                },
                new CarouselItems()
                {
                    ImageUrl = "http://content.example/users/sampleuser/folders/media/e8179889-8189-4acb-bac5-812611199a03/2016-06-02_1053.png",
                    Title = "Phoenix Zoo"
                }
            };

            json = JsonConvert.SerializeObject(testdata);

        }

        public CarouselViewModel GetCarouselItems(string _json)
        {
            if(string.IsNullOrEmpty(_json))
            {
                // Both null and "" select the sample JSON built in the constructor.
                _json = json;
            }

            // Malformed JSON throws from Json.NET. The literal JSON "null" yields a null list,
            // which the ObservableCollection constructor rejects.
            var _list = JsonConvert.DeserializeObject<List<CarouselItems>>(_json);
            var _fillclass = new CarouselViewModel();
            _fillclass.AllCarouselItems = new ObservableCollection<CarouselItems>(_list);

            return _fillclass;
        }
    }
}
