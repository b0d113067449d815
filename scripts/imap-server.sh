#!/usr/bin/env bash
# Starts Debian's Dovecot (package dovecot-imapd) on 127.0.0.1:10143 with one account,
# user "test", password "test", its mail in a temporary folder. Run again to start afresh.
set -e
dir=${IMAP_DIR:-/tmp/uploader-imap}
if [ -f "$dir/run/master.pid" ]; then
    pid=$(cat "$dir/run/master.pid")
    kill "$pid" 2>/dev/null || true
    while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
fi
rm -rf "$dir"
mkdir -p "$dir/run" "$dir/state" "$dir/mail"
chmod 777 "$dir/mail"
echo 'test:{PLAIN}test' > "$dir/passwd"
cat > "$dir/dovecot.conf" <<CONF
base_dir = $dir/run
state_dir = $dir/state
log_path = $dir/dovecot.log
protocols = imap
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
mail_location = maildir:$dir/mail/%u
passdb {
  driver = passwd-file
  args = $dir/passwd
}
userdb {
  driver = static
  args = uid=nobody gid=nogroup home=$dir/mail/%u
}
service imap-login {
  inet_listener imap {
    port = 10143
  }
}
CONF
PATH="$PATH:/usr/sbin" dovecot -c "$dir/dovecot.conf"
for _ in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/10143) 2>/dev/null && break
    sleep 0.2
done
echo "IMAP server: 127.0.0.1 port 10143, account test / test (log: $dir/dovecot.log)"
