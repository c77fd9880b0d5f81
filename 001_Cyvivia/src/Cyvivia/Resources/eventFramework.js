// The event framework that the script core runs first. WLEvent keeps the handlers of each event
// and what scripts register for each scope.
//   on(eventId, fn[, scope, addFirst])  handle an event; a handler given a scope is dropped when
//                                       that scope is left
//   trigger(name, event)                call the event's handlers in order with the event object
//   hasEvent(name)                      whether the event has a handler
//   registerScope(scope, fn, obj, args) run fn.apply(obj, args) each time the scope is entered
//   enterScope(name), exitScope(name)   enter or leave a scope; false when that is not possible
//   cleanRegistry(scope)                forget what was registered for the scope
var WLEvent = (function () {
    var handlers = {};
    var registry = {};
    var entered = [];

    function list(table, key) {
        if (!table.hasOwnProperty(key)) {
            table[key] = [];
        }
        return table[key];
    }

    return {
        on: function (eventId, fn, scope, addFirst) {
            var entry = { fn: fn, scope: scope };
            if (addFirst) {
                list(handlers, eventId).unshift(entry);
            } else {
                list(handlers, eventId).push(entry);
            }
        },

        trigger: function (name, event) {
            var current = list(handlers, name).slice();
            for (var i = 0; i < current.length; i++) {
                current[i].fn(event);
            }
            return current.length > 0;
        },

        hasEvent: function (name) {
            return list(handlers, name).length > 0;
        },

        registerScope: function (scope, fn, obj, args) {
            list(registry, scope).push({ fn: fn, obj: obj, args: args || [] });
        },

        enterScope: function (name) {
            if (entered.indexOf(name) >= 0) {
                return false;
            }
            entered.push(name);
            var current = list(registry, name).slice();
            for (var i = 0; i < current.length; i++) {
                current[i].fn.apply(current[i].obj, current[i].args);
            }
            return true;
        },

        exitScope: function (name) {
            var at = entered.lastIndexOf(name);
            if (at < 0) {
                return false;
            }
            entered.splice(at, 1);
            for (var eventId in handlers) {
                if (handlers.hasOwnProperty(eventId)) {
                    handlers[eventId] = handlers[eventId].filter(function (entry) { return entry.scope !== name; });
                }
            }
            return true;
        },

        cleanRegistry: function (scope) {
            delete registry[scope];
        }
    };
})();
