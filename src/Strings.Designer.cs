namespace IssueGaugeExtension {
    using System;
    using System.Reflection;
    
    public class Strings {
        
        static Strings stringsInstance = null;

        static private object stringsInstanceLock = new System.Object();

        private Strings() {
            localResourceManager = new System.Resources.ResourceManager("IssueGaugeExtension.Strings", System.Reflection.Assembly.GetExecutingAssembly());
        }

        public static Strings Instance {
            get {
                lock(stringsInstanceLock) {
                    if (stringsInstance == null) {
                        stringsInstance = new Strings();
                    }
                    return stringsInstance;
                }
            }
        }

        public string GetString(string resourceId) {
            string strTemp = "";

            strTemp = localResourceManager.GetString(resourceId);
            
            if (strTemp == null)
            {
                strTemp = "";
            }

            return strTemp;
        }

        private System.Resources.ResourceManager localResourceManager;
    }
}
