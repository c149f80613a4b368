/*
 * Data-contract record of an in-app purchase. Only its three DataMember fields, reward, id and
 * SendIt, are serialized, and the constructor sets each one.
 */
namespace RenleNex_2_The_Rise_Of_The
{
    using System.Runtime.Serialization;

    [DataContract]
    public class IAPRecord
    {
        [DataMember]
        public string reward;

        [DataMember]
        public int id;

        [DataMember]
        public bool SendIt;

        public IAPRecord(string rew, int inid, bool send)
        {
            this.reward = rew;
            this.id = inid;
            this.SendIt = send;
        }
    }
}
