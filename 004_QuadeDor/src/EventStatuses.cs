namespace QuadeDor
{
    /// <summary>
    /// "Состояние" события
    /// </summary>
    internal enum EventStatuses
    {  
        /// <summary>
        /// Пассивное
        /// </summary>
        Passive = 0,
        /// <summary>
        /// Активное
        /// </summary>
        Active = 1,
        /// <summary>
        /// Подтверждена
        /// </summary>
        Accepted,
        /// <summary>
        /// Зарегистрированное
        /// </summary>
        Logged,
        /// <summary>
        /// Активное, подтвержденное 
        /// </summary>
        ActiveAccepted,
        /// <summary>
        /// Активное, подтвержденное, зарегистрированное
        /// </summary>
        ActiveAcceptedLogged
    }
}
