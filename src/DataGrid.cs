using System.Collections.Generic;
using Sunny.UI;

namespace Obsalin
{
    public class DataGrid<T> : UIDataGridView
    {
        public List<T> Datas { get; set; } = new List<T>();

        // Set true after Datas changed: the grid shows its rows afresh.
        public bool AdaPerubahan
        {
            get => false;
            set { if (value) DataSource = new List<T>(Datas); }
        }
    }
}
