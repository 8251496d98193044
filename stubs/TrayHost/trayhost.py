#!/usr/bin/python3
# Stands in for the desktop's tray (a StatusNotifier host on the D-Bus session bus), which Xvfb lacks: tray icons
# register with it, and it clicks them and their menu items as a user would.
#   trayhost.py watch              be the tray (org.kde.StatusNotifierWatcher); prints each icon that registers
#   trayhost.py menu               the menu items of the registered icon
#   trayhost.py click TEXT         clicks the menu item whose label contains TEXT
#   trayhost.py activate           clicks the icon itself
# Needs a session bus (dbus-run-session) and /usr/bin/python3 with python3-dbus and python3-gi.
import sys
import dbus

WATCHER = 'org.kde.StatusNotifierWatcher'


def watch():
    import dbus.service
    import dbus.mainloop.glib
    from gi.repository import GLib
    dbus.mainloop.glib.DBusGMainLoop(set_as_default=True)
    bus = dbus.SessionBus()

    class Watcher(dbus.service.Object):
        def __init__(self):
            self.items = []
            self.name = dbus.service.BusName(WATCHER, bus)
            super().__init__(self.name, '/StatusNotifierWatcher')

        @dbus.service.method(WATCHER, in_signature='s', out_signature='', sender_keyword='sender')
        def RegisterStatusNotifierItem(self, service, sender=None):
            # An icon names either its bus name or its object path; the sender is its bus connection.
            item = service if not service.startswith('/') else sender + service
            self.items.append(item)
            print('icon', item, flush=True)
            self.StatusNotifierItemRegistered(item)

        @dbus.service.method(WATCHER, in_signature='s', out_signature='')
        def RegisterStatusNotifierHost(self, service):
            pass

        @dbus.service.signal(WATCHER, signature='s')
        def StatusNotifierItemRegistered(self, service):
            pass

        @dbus.service.method(dbus.PROPERTIES_IFACE, in_signature='ss', out_signature='v')
        def Get(self, iface, prop):
            return self.GetAll(iface)[prop]

        @dbus.service.method(dbus.PROPERTIES_IFACE, in_signature='s', out_signature='a{sv}')
        def GetAll(self, iface):
            return {'IsStatusNotifierHostRegistered': True, 'ProtocolVersion': dbus.Int32(0),
                    'RegisteredStatusNotifierItems': dbus.Array(self.items, signature='s')}

    Watcher()
    print('tray ready', flush=True)
    GLib.MainLoop().run()


def icon(bus):
    items = bus.get_object(WATCHER, '/StatusNotifierWatcher').Get(WATCHER, 'RegisteredStatusNotifierItems', dbus_interface=dbus.PROPERTIES_IFACE)
    if not items:
        sys.exit('no icon registered')
    name, _, path = str(items[-1]).partition('/')
    return bus.get_object(name, '/' + (path or 'StatusNotifierItem'))


def items(bus, item):
    menu_path = item.Get('org.kde.StatusNotifierItem', 'Menu', dbus_interface=dbus.PROPERTIES_IFACE)
    menu = bus.get_object(item.bus_name, menu_path)
    _, layout = menu.GetLayout(0, -1, dbus.Array([], signature='s'), dbus_interface='com.canonical.dbusmenu')
    return menu, [(int(child[0]), str(child[1].get('label', ''))) for child in layout[2]]


def main():
    if len(sys.argv) < 2 or sys.argv[1] not in ('watch', 'menu', 'click', 'activate'):
        sys.exit(__doc__ or 'usage: trayhost.py watch|menu|click TEXT|activate')
    if sys.argv[1] == 'watch':
        return watch()
    bus = dbus.SessionBus()
    item = icon(bus)
    if sys.argv[1] == 'activate':
        item.Activate(0, 0, dbus_interface='org.kde.StatusNotifierItem')
        return
    menu, entries = items(bus, item)
    if sys.argv[1] == 'menu':
        for id_, label in entries:
            print(id_, label)
        return
    text = ' '.join(sys.argv[2:])
    for id_, label in entries:
        if text in label:
            menu.Event(id_, 'clicked', dbus.Int32(0, variant_level=1), dbus.UInt32(0), dbus_interface='com.canonical.dbusmenu')
            print('clicked', label)
            return
    sys.exit('no menu item with ' + text)


main()
