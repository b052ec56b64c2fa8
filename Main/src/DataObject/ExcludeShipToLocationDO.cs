using Common;
using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// A region or location that can be excluded from shipping; regions hold their locations.
    /// </summary>
    public class ExcludeShipToLocationDO : BaseDOType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
        public bool IsChecked { get; set; }
        public MyObservableCollection<ExcludeShipToLocationDO> Children { get; set; }

        public ExcludeShipToLocationDO()
        {
            Children = new MyObservableCollection<ExcludeShipToLocationDO>();
        }
    }
}
