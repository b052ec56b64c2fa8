/*
 * Holds one timing record for an entity, and child records form a tree beneath it. Each new record
 * gets a fresh GUID reference, a start time taken at construction and an invocation count of one.
 */
using System;
using System.Collections.ObjectModel;

namespace Common.DataObject
{
    public class PerformanceDataDOType : BaseDOType
    {
        public long PerformanceDataID;
        public string ReferenceID;
        public EntityTypeEnum EntityType;
        public EntityNameEnum EntityName;
        public int TotalNumInvocations;
        public double TotalExecutionTimeInMS;
        public DateTime StartTime;
        private Collection<PerformanceDataDOType> _childrenPerformanceDataDOs;
        public Collection<PerformanceDataDOType> ChildrenPerformanceDataDOs
        {
            get { return _childrenPerformanceDataDOs; }
            // The setter is private, so callers can add children to the collection created in the
            // constructor but cannot replace it.
            private set { _childrenPerformanceDataDOs = value; }
        }

        public string Input;

        public PerformanceDataDOType(EntityTypeEnum entityType, EntityNameEnum entityName = EntityNameEnum.UnKnown)
        {
            ReferenceID = Guid.NewGuid().ToString();
            EntityType = entityType;
            EntityName = entityName;
            TotalNumInvocations = 1;
            StartTime = DateTime.Now;
            ChildrenPerformanceDataDOs = new Collection<PerformanceDataDOType>();
        }

        public void AddInput(string name, string value)
        {
            // Input starts as null, which concatenation treats as empty: AddInput("id","5") then
            // AddInput("n","x") gives "id=5;n=x;".
            Input += name + "=" + value + ";";
        }
    }
}
