namespace QuadeDor
{
    /// <summary>
    /// Возможные типы пакетов в сети
    /// </summary>
    internal enum PacketType
    {  
        /// <summary>
        /// Обычный пакет
        /// </summary>
        NRM, 
        /// <summary>
        /// Подтверждение
        /// </summary>
        ACK,
        /// <summary>
        /// Отказ в подтверждении
        /// </summary>
        NAK,
        /// <summary>
        /// Implicitly numbered 3 after NAK, so inserting or reordering members above shifts its
        /// value.
        /// </summary>
        NET,
    }
}
