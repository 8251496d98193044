/*
 * Builds the commands that bring the provider's stored owners in line with the users parsed by
 * SprParser. A full build makes an add-or-error command for each user that passes validation, plus
 * a delete command for each active stored owner whose id has no such user. A single build compares
 * one stored owner with the converted user and returns an add, error or delete command, or null.
 * Each static entry point makes a fresh builder and runs one build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using lorvevia.run.Contracts.Transport;
using lorvevia.run.Protocol.Impl;
using lorvevia.run.Utility;

using SharpUtils;

namespace lorvevia.run.Transport {
    public class SprBuilder {
        private readonly IServiceDataProvider _provider;
        private readonly bool _force;

        private SprBuilder(IServiceDataProvider provider, bool force) {
            Guard.NotNullArgument(provider, "provider");

            this._provider = provider;
            this._force = force;
        }

        /// <summary>
        /// Checks run in order: a non-blank pin also used by another parsed user gives a
        /// duplicate-pin error, then a blank name gives a required-name error, otherwise an add
        /// command; null only if owner is null.
        /// </summary>
        private IAsyncCommand<bool> buildAddOrErrorCommand(User user, Owner owner) {
            if (!String.IsNullOrWhiteSpace(user.PinCode)
                && SprParser.Get().IntellectUsers.Where(u => u.Key != user.Id).Any(u => user.PinCode.Equals(u.Value.PinCode))) {
                return new ErrorOwnerCommand(user.Id, "USER_DUPLICATE_PIN");
            } else if (String.IsNullOrWhiteSpace(user.Name)) {
                return new ErrorOwnerCommand(user.Id, "USER_REQUIRED_NAME");
            } else if (owner != null) {
                return new AddOwnerCommand(_provider, owner);
            }
            return null;
        }

        private async Task<IAsyncCommand<bool>> buildCommandAsync(string id, User user) {
            Owner oldOwner = await _provider.GetOwnerAsync(new OwnerParam { Id = id });

            if (SprValidator.CheckUser(user, _force)) {
                Owner newOwner = SprConverter.ConvertToOwner(user, _force);

                // An unchanged owner needs no command, so this falls through to null.
                if (oldOwner == null || !oldOwner.Equals(newOwner)) {
                    return buildAddOrErrorCommand(user, newOwner);
                }
            }
            else if (oldOwner != null) {
                // A user failing validation removes the stored owner if one exists.
                return new DelOwnerCommand(_provider, id);
            }

            return null;
        }

        private async Task<IEnumerable<IAsyncCommand<bool>>> buildCommandsAsync() {
            // Only owners with DelState "A" can receive a delete command.
            List<string> existing = (await _provider.GetOwnersAsync()).Where(owner => owner.DelState == "A").Select(owner => owner.Id).ToList();

            Dictionary<string, IAsyncCommand<bool>> adding = SprParser.Get().IntellectUsers.Values
                .Where(user => SprValidator.CheckUser(user, _force))
                .ToDictionary(user => user.Id, user => buildAddOrErrorCommand(user, SprConverter.ConvertToOwner(user, _force)));

            // Example: stored active ids {a, b} and valid users {b, c} give one delete, for a.
            List<IAsyncCommand<bool>> deleting = existing
                .Except(adding.Keys)
                .Select(i => new DelOwnerCommand(_provider, i))
                .ToList<IAsyncCommand<bool>>();

            return adding.Values.Concat(deleting).ToList();
        }

        internal static async Task<IEnumerable<IAsyncCommand<bool>>> BuildCommandsAsync(IServiceDataProvider provider, bool force) {
            return await new SprBuilder(provider, force).buildCommandsAsync();
        }

        internal static async Task<IAsyncCommand<bool>> BuildCommandAsync(IServiceDataProvider provider, string id, User user, bool force) {
            return await new SprBuilder(provider, force).buildCommandAsync(id, user);
        }
    }
}
