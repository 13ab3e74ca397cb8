using System.Configuration;

namespace ProWriteHydraWPFPlugin.Properties
{


    public class Settings : ApplicationSettingsBase
    {
        public static Settings Value
        {
            get
            {
                // Double-checked creation, so only one Settings instance is made. The lock is
                // released in the finally, also when another thread made the instance first.
                if ((m_Value == null))
                {
                    System.Threading.Monitor.Enter(m_SyncObject);
                    try
                    {
                        if ((m_Value == null))
                        {
                            m_Value = new Settings();
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(m_SyncObject);
                    }
                }
                return m_Value;
            }
        }

        private static Settings m_Value;
        private static object m_SyncObject = new object();
    }
}
