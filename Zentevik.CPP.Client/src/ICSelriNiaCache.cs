using System;
using System.Collections.Generic;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    //City Id 4234
    //Purpose: This class stores the messageId and 
    //native pointer
    class ICSelriNiaCacheData
    {       
       internal int messageId;
       internal Object nativeObj;
    }

    /// <summary>
    /// Maps a pending message id to the native wrapper object that handles its callback. All access
    /// is serialized on the dictionary itself.
    /// </summary>
    public class ICSelriNiaCache
    {
        //Member variables
        internal static Dictionary<int, ICSelriNiaCacheData> clientCache;

        //City Id 4219
        //Purpose: This function initiliazes cache and is called from Open method
        internal static void ICSelriNiaCacheInit()
        {            
            // ICSelriNiaCacheInit must run before any request, because the lock and every lookup
            // use this instance.
            clientCache = new Dictionary<int, ICSelriNiaCacheData>(Constants.DEFAULT_SIZE_ICP_CLIENT_CACHE);
        }

        //City Id 4220
        //Purpose: This function adds ICSelriNiaCacheData in the list
        internal static Error AddObjectToCache(ICSelriNiaCacheData msgObj)
        {
            // A null entry is rejected without touching the monitor, so the caller's lock is not
            // released.
            if (null == msgObj)
            {
                return Error.ERROR_PLATFORM_OS;
            }

            try
            {
                try
                {
                    //Add node to the list
                    clientCache.Add(msgObj.messageId, msgObj);
                }
                finally
                {
                    // Releases the lock that the calling request method entered before the native
                    // call.
                    System.Threading.Monitor.Exit(clientCache);
                }
            }
            catch (Exception)
            {             
               return Error.ERROR_PLATFORM_OS;
            }
            return Error.SUCCESS;
        }

        //Purpose: A request that fails after entering the cache lock, before AddObjectToCache
        //released it, releases it here; nothing happens when this thread does not hold it
        internal static void ExitIfEntered()
        {
            if (null != clientCache && System.Threading.Monitor.IsEntered(clientCache))
            {
                System.Threading.Monitor.Exit(clientCache);
            }
        }

        //City Id 4234
        //Purpose: This function gets requested ICSelriNiaCacheData based on messageId
        internal static void GetObjectFromCache(int messageId, ref ICSelriNiaCacheData msgObj)
        {
            try
            {
                //Get node from the map
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);
                // On a missing id msgObj is set to null, so callers must check the result.
                clientCache.TryGetValue(messageId, out msgObj);
                System.Threading.Monitor.Exit(ICSelriNiaCache.clientCache);
            }
            catch (Exception)
            {
            }
        }
        //City Id 4235
        //Purpose: This function Removes messageId from ICSelriNiaCache
        internal static void RemoveObjectFromCache(int messageId)
        {
            try
            {
                //Remove node from the map
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);
                clientCache.Remove(messageId);
                System.Threading.Monitor.Exit(ICSelriNiaCache.clientCache);
            }
            catch (Exception)
            {
            }
        }
        //City Id 4221
        //Purpose: This function is called from Close method to clear the cache
        internal static void ICSelriNiaCacheClose()
        {
            // After ICSelriNiaCacheClose the dictionary is null, so any further lock or lookup
            // needs a new ICSelriNiaCacheInit first.
            if (null != clientCache)
            {
                clientCache.Clear();
                clientCache = null;
            }
        }       
    }// class ICSelriNiaCache
}// namespace Zentevik.CPP.Client
