/*
 * Keeps an idle queue and a live list for each key of type T. RiseReusableObject moves an object
 * from idle to live, making one through the injected creator when the queue is empty;
 * DownReusableObject moves it back. Neither one calls Activate or Deactivate.
 */
using System.Collections.Generic;

namespace FrozenFramework.ReusableObject
{
    public class ReusableObjectsFactory<T>
    {
        private IDictionary<T, Queue<IReusableObject<T>>> _reusableObjectsPool;
        private IDictionary<T, IList<IReusableObject<T>>> _liveObjects;
        private ICreateReusableObject<T> _createReusableObject;

        public ReusableObjectsFactory(ICreateReusableObject<T> createReusableObject)
        {
            _reusableObjectsPool = new Dictionary<T, Queue<IReusableObject<T>>>();
            _liveObjects = new Dictionary<T, IList<IReusableObject<T>>>();
            _createReusableObject = createReusableObject;
        }

        /// <summary>
        /// Creates both per-type collections on first use, so Rise and Down can index them
        /// directly.
        /// </summary>
        public void Create(T type)
        {
            if (!_reusableObjectsPool.ContainsKey(type))
            {
                _reusableObjectsPool[type] = new Queue<IReusableObject<T>>();
            }

            if (!_liveObjects.ContainsKey(type))
            {
                _liveObjects[type] = new List<IReusableObject<T>>();
            }

            _reusableObjectsPool[type].Enqueue(_createReusableObject.Create(type));
        }

        public int GetLiveNumberOfObjects(T type)
        {
            return GetLiveObjects(type).Count;
        }           

        public IList<IReusableObject<T>> GetLiveObjects(T type)
        {
            if (!_liveObjects.ContainsKey(type))
            {
                _liveObjects[type] = new List<IReusableObject<T>>();
            }

            return _liveObjects[type];
        }

        /// <summary>
        /// With an empty queue, Create adds one object, which is dequeued at once and added to the
        /// live list.
        /// </summary>
        public IReusableObject<T> RiseReusableObject(T type)
        {
            if (!_reusableObjectsPool.ContainsKey(type) || _reusableObjectsPool[type].Count == 0)
            {
                Create(type); 
            }

            var reusableObject = _reusableObjectsPool[type].Dequeue();
            _liveObjects[type].Add(reusableObject);

            return reusableObject;
        }

        /// <summary>
        /// The object's Type must already have been passed to Create, or the indexers throw; if the
        /// object is not live, Remove does nothing but it is still queued.
        /// </summary>
        public void DownReusableObject(IReusableObject<T> reusableObject)
        {           
            _liveObjects[reusableObject.Type].Remove(reusableObject);
            _reusableObjectsPool[reusableObject.Type].Enqueue(reusableObject);
        }

        public void DeactivateAll()
        {
            foreach (var kvp in _liveObjects)
            {
                // The loop ends only if Deactivate removes the object from this live list, for
                // example through DownReusableObject.
                while (GetLiveObjects(kvp.Key).Count > 0)
                {
                    GetLiveObjects(kvp.Key)[0].Deactivate();   
                }
            }
        }

        /// <summary>
        /// Drains every idle queue, so these objects leave the pool and a later Rise creates new
        /// ones.
        /// </summary>
        public IList<IReusableObject<T>> GetNotUsedObjects()
        {
            IList<IReusableObject<T>> notUsedItems = new List<IReusableObject<T>>();
            foreach (var kvp in _reusableObjectsPool)
            {
                while (kvp.Value.Count > 0)
                {                    
                    notUsedItems.Add(kvp.Value.Dequeue());   
                }
            }
            
            return notUsedItems;
        }
    }
}
