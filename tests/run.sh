#!/usr/bin/env bash
# End-to-end test: discovers the tests of a sample NUnit 2 assembly, AnyCPU and x86 (in a path with a space),
# through bin/NUnit2Discovery.exe as the README starts it, and checks that every test is listed Skipped and none ran;
# and that a run whose addin can't be compiled fails without running a test.
here=$(cd "$(dirname "$0")" && pwd)
bin=$(cd "$here/../bin" && pwd)
tools=${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.runners/2.6.4/tools
marker='{734588FE-07F3-4C2E-8D3D-5EE05569F6C5}'
passed=0 failed=0
# Builds the sample for platform $1 in a new folder $dir and discovers it with $2/NUnit2Discovery.exe.
run() {
	dir="$(mktemp -d)/$1 tests"
	mkdir "$dir" && cp "$tools/nunit.framework.dll" "$dir" &&
	mcs -platform:$1 -target:library -r:"$tools/nunit.framework.dll" -out:"$dir/Tests.dll" "$here/Sample.cs" &&
	(cd "$dir" && MONO_IOMAP=all mono "$2/NUnit2Discovery.exe" -xml=result.xml "$dir/Tests.dll")
}
discover() {
	run $1 "$bin" &&
	[ "$(grep -c '<test-case ' "$dir/result.xml")" = 2 ] &&
	[ "$(grep -c '<test-case .* executed="False" result="Skipped"' "$dir/result.xml")" = 2 ] &&
	[ "$(grep -A2 '<test-case ' "$dir/result.xml" | grep -cF "<message><![CDATA[$marker]]></message>")" = 2 ] &&
	[ ! -e "$dir/ran.txt" ]
}
# When the addin can't be compiled (a folder stands at its path), the run fails before any test body runs.
blocked() {
	local copy="$(mktemp -d)/bin"
	cp -r "$bin" "$copy" && rm -rf "$copy/addins" && mkdir -p "$copy/addins/TestExploreAddin.dll" &&
	! run anycpu "$copy" 2>/dev/null && [ -e "$dir/Tests.dll" ] && [ ! -e "$dir/ran.txt" ]
}
for case in "discover anycpu" "discover x86" blocked; do
	if $case; then passed=$((passed + 1)); echo "ok: $case"; else failed=$((failed + 1)); echo "FAIL: $case"; fi
done
echo "$passed passed, $failed failed"
[ $failed = 0 ]
