/*
 * Pairs two untyped values, one under Old and one under New, in a small value type.
 */
using ITV.Misc;
using System;
using System.Threading.Channels;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.interfaces;
using AxServicePEXT;

namespace dralaria.brivirio.module.brivirio_api.models;

internal record struct Changes(Object Old, Object New);
