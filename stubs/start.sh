#!/bin/sh
# Starts the program as Windows would: the registry's Run key, which Windows always has and a new
# Mono registry lacks, is created first; then the built exe runs under Mono with the arguments given.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
exec mono "$(dirname "$0")/../src/bin/Debug/net48/FlickrDesktop.exe" "$@"
