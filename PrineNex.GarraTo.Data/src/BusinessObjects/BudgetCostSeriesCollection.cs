/*
 * Named list of BudgetCostSeries; the name is set once by the constructor and can only be read
 * afterwards.
 */
using System.Collections.Generic;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public class BudgetCostSeriesCollection : List<BudgetCostSeries>
    {

        private string _name;
       

        public BudgetCostSeriesCollection(string name)
        {
            _name = name;
        }


        /// <summary>
        /// Builds a series from the name and nullable value, then appends it through the inherited
        /// List Add.
        /// </summary>
        public void Add(string name, double? value)
        {
            BudgetCostSeries series = new BudgetCostSeries(name, value);

            Add(series);
        }


        public string Name
        {
            get { return _name; }
        }
    }
}
