/*
 * Carries a Type and Value string pair and has no behaviour of its own.
 */
using System;
using Newtonsoft.Json;

namespace FENRELIA.Models
{
    public class EvalCarrouselItemModel
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
