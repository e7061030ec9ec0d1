// Stands in for the site's WebDAV server that the 013 connector talks to: the npm package
// webdav-server 2.6.3 on 127.0.0.1, keeping its files in a physical folder.
// Usage: node server.js <port> <folder> [<user> <password>]  (with a user: HTTP Basic, all rights on /)
const webdav = require('webdav-server').v2;
const [port, folder, user, password] = process.argv.slice(2);
const options = { hostname: '127.0.0.1', port: parseInt(port, 10), rootFileSystem: new webdav.PhysicalFileSystem(folder) };
if (user !== undefined) {
    const users = new webdav.SimpleUserManager();
    const privileges = new webdav.SimplePathPrivilegeManager();
    privileges.setRights(users.addUser(user, password || '', false), '/', ['all']);
    options.httpAuthentication = new webdav.HTTPBasicAuthentication(users, 'CalveLor');
    options.privilegeManager = privileges;
}
new webdav.WebDAVServer(options).start(() => console.log('WebDAV server on http://127.0.0.1:' + port));
