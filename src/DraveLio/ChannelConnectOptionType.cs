namespace DraveLio {
    public enum ChannelConnectOptionType {
        /// <summary>
        /// Cancel is 0 and therefore the default option.
        /// </summary>
        Cancel, // 변경하지 않음
        UpdateChannelConnection, // 플랫폼계층이 2개인 경우, 이후 상단플랫폼계층연동 API가 호출됨.
        LoadChannelConnection, // 하단플랫폼계층연동이 호출됨.
        CreateChannelConnection, // 플랫폼계층이 1개인 경우, 이후 상단플랫폼계층연동 API가 호출됨.
    }
}
