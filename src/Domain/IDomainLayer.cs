/*
 * Supplies two ICommunication channels, an OTA one and a Ti one.
 */
namespace UpgradeUtility.Domain
{
    public interface IDomainLayer
    {
        ICommunication GetOtaCommunication();
        ICommunication GetTiCommunication();
    }
}
