/*
 * Bundles one read process: its uid, its ReaderSession, a channel of incoming Msg values and a
 * cancellation source.
 */
using ITV.Misc;
using System;
using System.Threading.Channels;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.interfaces;
using System.Threading;
using AxServicePEXT;

namespace dralaria.brivirio.module.brivirio_api.models;

internal record struct IdReadProcess(String Uid, ReaderSession Session, Channel<Msg> IncomingStream, CancellationTokenSource TokenSource);
