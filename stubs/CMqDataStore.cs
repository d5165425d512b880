// Stand-in for MqDBTools404's CMqDataStore and CMqDataStoreCollection, which are not on this
// machine: they hold what the caller gives them.
using System.Collections.Generic;

namespace MqDBTools404
{
    public class CMqDataStore
    {
        private string m_sConnectionString;
        private int m_iGeneralProviderType;

        public CMqDataStore(cenDataStoreType eDataStoreType, string sConnectionString, int iGeneralProviderType)
        {
            DataStoreType = eDataStoreType;
            m_sConnectionString = sConnectionString;
            m_iGeneralProviderType = iGeneralProviderType;
        }

        public cenDataStoreType DataStoreType { get; }

        public string ConnectionString()
        {
            return m_sConnectionString;
        }

        public int get_GeneralProviderType()
        {
            return m_iGeneralProviderType;
        }
    }

    public class CMqDataStoreCollection
    {
        private Dictionary<cenDataStoreType, CMqDataStore> m_oStores = new Dictionary<cenDataStoreType, CMqDataStore>();

        public void Add(CMqDataStore oDataStore)
        {
            m_oStores[oDataStore.DataStoreType] = oDataStore;
        }

        public CMqDataStore Item(cenDataStoreType eDataStoreType)
        {
            return m_oStores[eDataStoreType];
        }
    }
}
