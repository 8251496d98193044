/*
 * Carries one flag saying whether a connection is established.
 */
namespace dralaria.brivirio.module.brivirio_api.models;

internal record ConnectedArgs(bool IsConnected);
