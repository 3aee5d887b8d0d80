#!/bin/sh
# Starts the program as Windows would. The registry's Run key, which Windows always has and a new
# Mono registry lacks, is created first. Windows names a process after its exe, and the program
# looks for another process of its own name; under Mono every program is named after the mono
# binary, so the exe runs in a copy of that binary named FlickrDesktop, with the arguments given.
dir="$(dirname "$0")/../src/bin/Debug/net48"
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
cp -u "$(readlink -f "$(command -v mono)")" "$dir/FlickrDesktop"
exec "$dir/FlickrDesktop" "$dir/FlickrDesktop.exe" "$@"
