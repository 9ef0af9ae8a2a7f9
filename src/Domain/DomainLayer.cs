namespace UpgradeUtility.Domain
{
    public class DomainLayer : IDomainLayer
    {
        public ICommunication GetOtaCommunication()
        {
            // Each link builds its own SerialProtocol, so two links never share a port or
            // delegates.
            return new OtaCommunication(new SerialProtocol());
        }

        public ICommunication GetTiCommunication()
        {
            return new TiCommunication(new SerialProtocol());
        }
    }
}
