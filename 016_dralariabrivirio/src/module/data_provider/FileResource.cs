/*
 * Exposes a file as a resource that is reread from disk on every call, as bytes or Base64.
 */
using System;
using System.IO;
using dralaria.boilerplate.data.model;

namespace dralaria.brivirio.module.data_provider;

internal record FileResource(string Path) : IResource
{
    public string GetBase64()
        => Convert.ToBase64String(GetBinary());

    public Span<byte> GetBinary()
        => File.ReadAllBytes(Path);
}
