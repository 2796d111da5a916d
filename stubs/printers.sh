#!/bin/sh
# Stand-in for the receipt, ticket and card printers: CUPS raw queues bon, ticket and card, whose device
# (the spool backend) appends each job to <folder>/<queue>. Usage: printers.sh [folder], /tmp/printers by default.
set -e
folder=${1:-/tmp/printers}
install -m 755 "$(dirname "$0")/spool" /usr/lib/cups/backend/spool
mkdir -p "$folder"
chmod 777 "$folder"
if ! pgrep -x cupsd > /dev/null; then
    cupsd -f &
    echo $! > "$folder/cupsd.pid"
    until lpstat -r | grep -q "is running"; do sleep 0.2; done
fi
for queue in bon ticket card; do
    lpadmin -p $queue -E -v spool:$folder/$queue -m raw
done
