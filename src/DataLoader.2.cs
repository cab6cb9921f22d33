/*
 * Lazily creates one instance per DataLoader subtype and caches it in SingletonData and in a
 * three-slot array indexed by s_priority_order. It also records a first-load flag for each type,
 * starting at false. CheckSaveToDisk walks those slots in priority order and asks only loaders
 * whose flag is true to save.
 */
using System;
using System.Collections.Generic;

using Xamarin.Essentials;

namespace Calculator
{
    abstract class DataLoader
    {
        /// <summary>
        /// Uses the given loader, or builds one through its parameterless constructor, and runs
        /// load before caching it, so a second call for the same type does nothing.
        /// </summary>
        public static void get<TVariable>(TVariable loader = default(TVariable)) where TVariable : DataLoader
        {
            if (SingletonData<TVariable>.instance == null)
            {
                loader = loader ?? typeof(TVariable).Assembly.CreateInstance(typeof(TVariable).FullName) as TVariable;
                loader.load();
                SingletonData<TVariable>.instance = loader;
                s_finishedFirstLoad.Add(typeof(TVariable), false);
                s_dataLoaders[s_priority_order[typeof(TVariable)]] = loader;
            }
        }

        public static bool checkIsFinishedFirstLoad<TVariable>() where TVariable : DataLoader
        {
            if (SingletonData<TVariable>.instance == null)
            {
                DataLoader.get<TVariable>();
            }
            // Loading first guarantees the flag entry exists before it is read.
            return s_finishedFirstLoad[typeof(TVariable)];
        }

        public static void CheckSaveToDisk()
        {
            for (int i = 0; i < s_dataLoaders.Length; i += 1)
            {
                if (s_dataLoaders[i] == null)
                    continue;
                // Keyed by runtime type, which equals TVariable when get created the instance.
                bool isFinishedFirstLoad = s_finishedFirstLoad[s_dataLoaders[i].GetType()];
                if (isFinishedFirstLoad)
                    s_dataLoaders[i].CheckToSaveToDisk();
            }
        }

        private static DataLoader[] s_dataLoaders = new DataLoader[3];
        private static Dictionary<Type, int> s_priority_order = new Dictionary<Type, int>()
        {
            { typeof(ConstantForSymbols), 0 },
            { typeof(evdenorNew.Software), 1 },
            { typeof(evdenorNew.SettingState), 2 },
        };
        private static Dictionary<Type, bool> s_finishedFirstLoad = new Dictionary<Type, bool>();

        protected DataLoader() { }
        public abstract void load();
        protected abstract void CheckToSaveToDisk();
        public abstract void AwakeAfterLoaded();
    }

    interface DataLoader_ForUsing
    {
        void Update();
    }
}
