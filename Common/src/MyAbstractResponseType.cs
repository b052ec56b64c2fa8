/*
 * Base for operation results that carry a message collection, an input trace string and a
 * performance record whose entity type is fixed by the subclass constructor. Each message method
 * forwards to the inner MessageCollectionType under this object's own lock, and the collection
 * then takes its own lock as well. MergeResponse folds another response in by copying its messages
 * and hanging its performance record under this one, so nested calls build a tree of timings.
 */
using System;
using System.Collections.ObjectModel;
using Common.DataObject;

namespace Common
{
    public abstract class MyAbstractResponseType
    {
        private MessageCollectionType _messageCollection = new MessageCollectionType();
        private object _lock = new object();
        private PerformanceDataDOType _performanceDataObject;
        public string Input { get; private set; }
        public long NumberImpacted { get; set; }

        protected MyAbstractResponseType(EntityTypeEnum entityType)
        {
            Input = string.Empty;
            _performanceDataObject = new PerformanceDataDOType(entityType, EntityNameEnum.UnKnown);
        }

        public void AddInput(string name, string value)
        {
            // Builds the same "name=value;" trace as PerformanceDataDOType.AddInput but keeps it
            // here. It overwrites the performance record's Input with the whole string each time,
            // so the two are equal after this call.
            Input += name + "=" + value + ";";
            _performanceDataObject.Input = Input; 
        }

        public ReadOnlyObservableCollection<AbstractMessageType> Messages
        {
            // The lock covers only getting the view; the returned collection is a live wrapper
            // that is read later without the lock.
            get
            { lock (_lock) { return _messageCollection.Messages; } }
        }

        public void AddMessage(AbstractMessageType msg)
        {
            lock (_lock) { _messageCollection.AddMessage(msg); }
        }

        public void AddInfoMessage(string infoMessage)
        {
            lock (_lock) { _messageCollection.AddInfoMessage(infoMessage); }
        }

        public void AddWarningMessage(string warningMessage)
        {
            lock (_lock) { _messageCollection.AddWarningMessage(warningMessage); }
        }

        public void AddErrorMessage(string errorMessage)
        {
            lock (_lock) { _messageCollection.AddErrorMessage(errorMessage); }
        }

        public void AddExceptionMessage(Exception exception)
        {
            lock (_lock) { _messageCollection.AddExceptionMessage(exception); }
        }

        public void ClearMessages()
        {
            lock (_lock) { _messageCollection.ClearMessages(); }
        }

        public int GetMessageCount(MessageTypeEnum type)
        {
            lock (_lock) { return _messageCollection.GetMessageCount(type); }
        }

        public Collection<AbstractMessageType> GetMessagesOfType(MessageTypeEnum type)
        {
            lock (_lock)
            {
                return _messageCollection.GetMessagesOfType(type);
            }
        }

        public bool HasErrors()
        {
            lock (_lock) { return _messageCollection.HasErrors(); }
        }

        public bool IsSuccessful()
        {
            lock (_lock) { return _messageCollection.IsSuccessful(); }
        }

        public string GetFirstErrorMessage
        {
            get
            {
                lock (_lock)
                {
                    return _messageCollection.GetFirstErrorMessage;
                }
            }
        }

        public void AddChildPerformanceData(PerformanceDataDOType performanceDataDO)
        {
            lock (_lock)
            {
                // Attaches an existing record as a child, so a record added twice appears twice.
                _performanceDataObject.ChildrenPerformanceDataDOs.Add(performanceDataDO); 
            }
            
        }

        public PerformanceDataDOType PerformanceDataObject
        {
            get { lock (_lock)
                      { return _performanceDataObject; }
                }
           
        }

        public void MergeResponse(MyAbstractResponseType responseToMerge)
        {
            // Messages are added as the same instances, not copies. Reading PerformanceDataObject
            // inside this lock re-enters the same Monitor on this thread, which C# allows, so it
            // does not block.
            lock (_lock)
            {
                //Copy over the messages
                foreach (AbstractMessageType abstractMessage in responseToMerge.Messages)
                    _messageCollection.AddMessage(abstractMessage);

                //Now, add the child performance data object
                PerformanceDataObject.ChildrenPerformanceDataDOs.Add(responseToMerge.PerformanceDataObject);
            }            
        }

    }

    public class MyMethodResponseType : MyAbstractResponseType
    {
        public MyMethodResponseType() : base(EntityTypeEnum.Method)
        { }
    }
}
