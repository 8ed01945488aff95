namespace jade.core
{
    /// <summary> An agent's identifier. There is one platform, so an agent is named by its local name.</summary>
    public class AID
    {
        private readonly string name;

        public AID(string name, bool isGUID)
        {
            int at = name.IndexOf('@');
            this.name = isGUID && at >= 0 ? name.Substring(0, at) : name;
        }

        public string getLocalName()
        {
            return name;
        }

        public override bool Equals(object obj)
        {
            return obj is AID && ((AID)obj).name == name;
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }
    }
}
