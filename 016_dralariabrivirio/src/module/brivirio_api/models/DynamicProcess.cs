/*
 * Bundles a process's uid, BrivirioId, context, data-processor factory, cancellation source and a
 * channel carrying Changes pairs into one value.
 */
using ITV.Misc;
using System;
using System.Threading.Channels;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.interfaces;
using System.Threading;
using AxServicePEXT;

namespace dralaria.brivirio.module.brivirio_api.models;

internal record struct DynamicProcess(String Uid, BrivirioId Id, IContextBRIVIRIO Context, IFactoryDataProcessor FactoryDP, CancellationTokenSource TokenSource, Channel<Changes> ChangesChannel);
