namespace Connection.Protocols
{
    /// <summary>
    /// Протокол обмена поверх сервиса соединения. Реализуется классом Protocol.
    /// </summary>
    public interface IProtocol
    {
    }
}
