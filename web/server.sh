#!/bin/bash
# Starts or stops the server sites: nginx (nginx-light) in front of fastcgi-mono-server4, both bound to 127.0.0.1.
# Every folder web/<site>/ holding a web.config is one ASP.NET application, rooted at "/" on its own port.
#   bash web/server.sh start|stop|restart
# Settings (environment variables, with defaults):
#   PM_SHAREPOINT_PORT=8081, PM_EPISERVER_PORT=8082, PM_<SITE>_PORT for any other site (default 8090, 8091, ...);
#   PM_<SITE>_FASTCGI_PORT (default: the site port + 1000); PM_WEB_DIR (the sites, default web/);
#   PM_RUN_DIR (pid files, logs, nginx.conf and temp files, default web/.run/, kept out of git);
#   PM_<SITE>_MONO_MANAGED_WATCHER (a site's file watching, default MONO_MANAGED_WATCHER; for sharepoint "disabled",
#   as its feature activation rewrites web.config and Mono's restart would end that request; episerver needs it on,
#   as its configuration and templates are read again when their files change).
# bin/: a site that holds a file bin.projects (one project folder per line, relative to the repository root) gets
# the build output (bin/Debug/*.dll) of those projects copied into its bin/ at start.
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(dirname "$HERE")"
WEB_DIR="$(cd "${PM_WEB_DIR:-$HERE}" && pwd)"
RUN_DIR="${PM_RUN_DIR:-$HERE/.run}"

sites() {
	for d in "$WEB_DIR"/*/; do
		[ -f "$d/web.config" ] && basename "$d"
	done
	return 0
}

# The http port of a site: its PM_<SITE>_PORT setting, else the default.
site_port() {
	local name var i=0 s
	name="$(echo "$1" | tr 'a-z-' 'A-Z_')"
	var="PM_${name}_PORT"
	if [ -n "${!var:-}" ]; then echo "${!var}"; return; fi
	case "$1" in
		sharepoint) echo 8081 ;;
		episerver) echo 8082 ;;
		*) for s in $(sites); do [ "$s" = "$1" ] && break; i=$((i + 1)); done; echo $((8090 + i)) ;;
	esac
}

fastcgi_port() {
	local var="PM_$(echo "$1" | tr 'a-z-' 'A-Z_')_FASTCGI_PORT"
	echo "${!var:-$(( $(site_port "$1") + 1000 ))}"
}

# The environment setting of a site's file watching, for env.
watcher_env() {
	local var="PM_$(echo "$1" | tr 'a-z-' 'A-Z_')_MONO_MANAGED_WATCHER" value
	value="${!var:-}"
	[ -z "$value" ] && [ "$1" = sharepoint ] && value=disabled
	value="${value:-${MONO_MANAGED_WATCHER:-}}"
	if [ -n "$value" ]; then echo "MONO_MANAGED_WATCHER=$value"; else echo "-u MONO_MANAGED_WATCHER"; fi
}

fill_bin() {
	local site="$WEB_DIR/$1" project
	[ -f "$site/bin.projects" ] || return 0
	mkdir -p "$site/bin"
	while read -r project; do
		[ -n "$project" ] && cp -f "$ROOT/$project"/bin/Debug/*.dll "$site/bin/"
	done < "$site/bin.projects"
}

wait_port() {
	local i
	for i in $(seq 1 50); do
		(exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
		sleep 0.2
	done
	echo "nothing listens on 127.0.0.1:$1" >&2
	return 1
}

start() {
	local list site port fport
	list="$(sites)"
	[ -n "$list" ] || { echo "no site with a web.config under $WEB_DIR" >&2; exit 1; }
	[ -f "$RUN_DIR/nginx.pid" ] && { echo "already started (stop first)" >&2; exit 1; }
	mkdir -p "$RUN_DIR/tmp"
	{
		echo "user $(id -un) $(id -gn);"
		echo "worker_processes 1;"
		echo "pid $RUN_DIR/nginx.pid;"
		echo "error_log $RUN_DIR/nginx-error.log;"
		echo "events { worker_connections 256; }"
		echo "http {"
		echo "  access_log $RUN_DIR/nginx-access.log;"
		for t in client_body proxy fastcgi scgi uwsgi; do echo "  ${t}_temp_path $RUN_DIR/tmp/$t;"; done
		echo "  client_max_body_size 100m;"
		for site in $list; do
			echo "  server {"
			echo "    listen 127.0.0.1:$(site_port "$site");"
			echo "    root $WEB_DIR/$site;"
			echo "    location / {"
			echo "      include /etc/nginx/fastcgi_params;"
			echo "      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;"
			echo "      fastcgi_param PATH_INFO \"\";"
			echo "      fastcgi_pass 127.0.0.1:$(fastcgi_port "$site");"
			echo "    }"
			echo "  }"
		done
		echo "}"
	} > "$RUN_DIR/nginx.conf"
	for site in $list; do
		fill_bin "$site"
		fport="$(fastcgi_port "$site")"
		MONO_IOMAP=all nohup env $(watcher_env "$site") fastcgi-mono-server4 --applications=/:"$WEB_DIR/$site" --socket=tcp:127.0.0.1:"$fport" \
			--logfile="$RUN_DIR/$site-fastcgi.log" --loglevels=Standard > "$RUN_DIR/$site-fastcgi.out" 2>&1 &
		echo $! > "$RUN_DIR/$site-fastcgi.pid"
	done
	nginx -e "$RUN_DIR/nginx-error.log" -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf"
	for site in $list; do
		port="$(site_port "$site")"
		wait_port "$(fastcgi_port "$site")"
		wait_port "$port"
		echo "$site: http://127.0.0.1:$port/"
	done
}

stop() {
	local f
	if [ -f "$RUN_DIR/nginx.pid" ]; then
		kill "$(cat "$RUN_DIR/nginx.pid")" 2>/dev/null || true
		rm -f "$RUN_DIR/nginx.pid"
	fi
	for f in "$RUN_DIR"/*-fastcgi.pid; do
		[ -f "$f" ] || continue
		kill "$(cat "$f")" 2>/dev/null || true
		rm -f "$f"
	done
}

case "${1:-}" in
	start) start ;;
	stop) stop ;;
	restart) stop; sleep 1; start ;;
	*) echo "usage: $0 start|stop|restart" >&2; exit 2 ;;
esac
