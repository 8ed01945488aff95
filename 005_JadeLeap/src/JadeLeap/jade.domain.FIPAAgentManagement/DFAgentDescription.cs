using System.Collections.Generic;
using jade.core;

namespace jade.domain.FIPAAgentManagement
{
    /// <summary> What an agent registers with the DF: its name and the services it offers.</summary>
    public class DFAgentDescription
    {
        private AID name;
        internal readonly List<ServiceDescription> services = new List<ServiceDescription>();

        public void setName(AID name)
        {
            this.name = name;
        }

        public AID getName()
        {
            return name;
        }

        public void addServices(ServiceDescription service)
        {
            services.Add(service);
        }
    }

    public class ServiceDescription
    {
        internal string type, name;

        public void setType(string type)
        {
            this.type = type;
        }

        public void setName(string name)
        {
            this.name = name;
        }
    }

    public class SearchConstraints
    {
        internal java.lang.Long maxResults;

        /// <summary> How many results a search may give; -1: no limit.</summary>
        public void setMaxResults(java.lang.Long maxResults)
        {
            this.maxResults = maxResults;
        }
    }
}
