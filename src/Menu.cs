/*
 * Maps rows of the Ice.Menu table to objects exposing the menu ID, description and program
 * columns.
 */
using System.Data.Linq.Mapping;

namespace Brironix.ERPAnalyser.Probe
{
    [Table(Name = "Ice.Menu")]
    public class Menu
    {
        [Column]
        public string MenuID { get; set; }
        [Column]
        public string MenuDesc { get; set; }
        [Column]
        public string Program { get; set; }
    }
}
