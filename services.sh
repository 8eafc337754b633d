#!/bin/bash
# Installs what is missing and starts the mail services that the component's tests and example use,
# all on loopback: dnsmasq (DNS, 127.0.0.1:53), postfix (SMTP, 127.0.0.1:25) and microsocks
# (SOCKS5, 127.0.0.1:1080, user "verify", password "secret").
set -e
need=()
for p in dnsmasq-base postfix microsocks; do dpkg -s "$p" >/dev/null 2>&1 || need+=("$p"); done
if [ ${#need[@]} -gt 0 ]; then
  echo "postfix postfix/main_mailer_type select Local only" | debconf-set-selections
  echo "postfix postfix/mailname string localhost" | debconf-set-selections
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
pgrep -x dnsmasq >/dev/null || dnsmasq --listen-address=127.0.0.1 --bind-interfaces --port=53 \
  --no-resolv --no-hosts --local=/test/ --mx-host=example.test,mail.example.test,10 \
  --host-record=mail.example.test,127.0.0.1
postconf -e 'mydestination = example.test, localhost' 'inet_interfaces = loopback-only' 'inet_protocols = ipv4'
postfix status >/dev/null 2>&1 || postfix start
pgrep -x microsocks >/dev/null || (microsocks -i 127.0.0.1 -p 1080 -u verify -P secret >/dev/null 2>&1 &)
for i in $(seq 50); do
  (exec 3<>/dev/tcp/127.0.0.1/25 && exec 3<>/dev/tcp/127.0.0.1/1080) 2>/dev/null && exit 0
  sleep 0.2
done
echo "services did not start" >&2; exit 1
