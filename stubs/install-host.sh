#!/usr/bin/env bash
# Stand-in installation of the host (the TV application), which is not installed here: makes
# DATADIR/Channel Database/hcwChanDB_5.mdb from hcwChanDB_5.sql (left alone if it exists) and
# writes the registry value HKLM\Software\Hauppauge\WinTV7\DataDirectory through Mono's registry
# (under $MONO_REGISTRY_PATH when set). Usage: stubs/install-host.sh DATADIR
set -e
[ -n "$1" ] || { echo "usage: $0 DATADIR" >&2; exit 2; }
mkdir -p "$1/Channel Database"
data_dir=$(cd "$1" && pwd)
db="$data_dir/Channel Database/hcwChanDB_5.mdb"
[ -f "$db" ] || sqlite3 "$db" < "$(dirname "$0")/hcwChanDB_5.sql"
csharp -e "Microsoft.Win32.Registry.SetValue(@\"HKEY_LOCAL_MACHINE\\Software\\Hauppauge\\WinTV7\", \"DataDirectory\", @\"$data_dir\");" > /dev/null
